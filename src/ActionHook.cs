/// <summary>
/// A named action with optional parameters.
/// </summary>
public class ActionHook {
    #region Variables

    public string name;

    public Action action;

    public object[] parameters;
    #endregion

    #region Constructors
    /// <summary>
    /// Initializes a new instance of the <see cref="ActionHook"/> class.
    /// </summary>
    public ActionHook(string name, Action action, object[] parameters = null) {
        this.name = name;
        this.action = action;
        this.parameters = parameters;
    }
    #endregion

    #region Delegates

    /// <summary>
    /// Both arguments default to null, so callers may invoke it with no arguments.
    /// </summary>
    public delegate void Action(object[] data = null, object[] parameters = null);

    #endregion
}
