/*
 * Base component for items that holds the id, names, slug, description and icon. Initialization
 * takes the given id, or a new Core.CreateUniqueInt value when it is left at -1, stores game, and
 * then calls InitializationChild, so subclasses can use both. The other hooks are empty here, and
 * OnSubStateChange forwards to OnSubStateChangeSpecific.
 */
using UnityEngine;

[System.Serializable]
public class X_Item : MonoBehaviour
{
	[HideInInspector] 
	public int id;

	protected Game game;

	public string name;
	
	public string assetName;

	public string slug;

	[TextArea]
	public string description;

	public Sprite icon;

	[HideInInspector] 
	public Step associatedBlueprintStep;

	public virtual void Initialization(Game game, int id = -1)
	{
		if (id == -1)
		{
			id = Core.CreateUniqueInt();
		}
		SetId(id);
		this.game = game;

		InitializationChild();
	}

	protected virtual void InitializationChild(){}

	protected virtual void UpdateChild(){}

	public virtual void Recycle(){}

	public virtual void OnRestoreSnapshot(){}

	public virtual void OnSubStateChange(GuiSubState subState)
	{
		OnSubStateChangeSpecific(subState);
	}
	public virtual void OnSubStateChangeSpecific(GuiSubState subState){}

	public int GetId()
	{
		return id;
	}

	public int SetId(int id)
	{
		this.id = id;

		return this.id;
	}
}
