/*
 * Credits its reward through a coin-earning command when something enters the trigger, then hides
 * itself. A random reward is rolled once at start.
 */
using UnityEngine;
using Commands;

public class Coin : MonoBehaviour {
	
	public bool Activated { get; private set;}
	public int Reward;
	public bool RandomReward;
	public int MaxReward;
	public int MinReward;
	
	void Start () 
	{
		Activated = true;
		// Integer Random.Range excludes its max, hence the +1.
		if(RandomReward)
			Reward = Random.Range(MinReward, MaxReward + 1);
	}
	
	void OnTriggerEnter ()
	{
		CommandExecuter.Execute (new EarnCoinsCommand (Reward));
		Activate (false);
	}
	
	void Activate (bool active)
	{
		collider.enabled = active;
		gameObject.renderer.enabled = active;
		Activated = active;
	}
}
