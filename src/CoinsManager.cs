/*
 * Hides every child coin, then reactivates a set number of distinct, randomly chosen ones.
 * ToString hashes that number.
 */
using UnityEngine;
using System;

public class CoinsManager : MonoBehaviour {

	public int NumberOfActiveCoins;
	// Use this for initialization
	void Start () {
		ReactiveCoins (false);
	}
	
	// Update is called once per frame
	void Update () {

	}
	public void ReactiveCoins (bool checkValidation = true)
	{
		// Start skips this check by passing false.
		if (checkValidation && !GetComponent<GenerateMD5Code>().IsValid)
			return;
		// Without this guard, the retry loop below could never finish.
		if (NumberOfActiveCoins > transform.childCount)
			throw new UnityException ("Active coins can't be more than coins!!!");

		BroadcastMessage ("Activate", false);

		for(int i = 0; i < NumberOfActiveCoins; i++)
		{
			int randomIndex = UnityEngine.Random.Range (0, transform.childCount);
			
			// A pick that is already active is retried via i--, so 5 children with 3 to activate
			// end with 3 distinct coins.
			if (!transform.GetChild(randomIndex).GetComponent<Coin>().Activated)
			transform.GetChild(randomIndex).SendMessage("Activate", true);
			else
				i--;
		}
	}

	public override string ToString()
	{
		return GenerateMD5Code.Md5Sum("COINS_VALIDATION_SALT_PLACEHOLDER" + NumberOfActiveCoins);
	}
	
}
