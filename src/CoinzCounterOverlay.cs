/*
 * Game status overlay that also initializes its animated counter after base setup.
 */
using UnityEngine.UI;

public class CoinzCounterOverlay : GameStatus {

	public AnimatedCounter counter;

	public override void Initialization(Game game)
    {
        base.Initialization(game);
        counter.Initialization(game);
    }
}
