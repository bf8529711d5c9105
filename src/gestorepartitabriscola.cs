using UnityEngine;

public class gestorepartitabriscola : MonoBehaviour {

	public int gamestatus;
	public int tempvalore;
	public int tempseme;
	public int cartescelte;
	public GameObject primacarta;
	public GameObject secondacarta;
	public GameObject fireeffect;


		// Use this for initialization
		void Start () {

	}
	
	// Update is called once per frame
	void Update () {


	}

	public void SetTurn1()
	{

	}


	/// <summary>
	/// Clears only the status and comparison fields. The card objects keep their state.
	/// </summary>
	public void resetpartita()
	{

		gamestatus =0;
		tempvalore=0;
		tempseme=0;

	}


}
