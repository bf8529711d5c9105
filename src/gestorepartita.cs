/*
 * Runs a card game in which cards are uncovered to fill four king slots in GruppoRe, driven frame
 * by frame by Update through cartescelte. When it is not 2, Update turns the current slot's card
 * over if it is marked uncovered, reads it, and either counts it as a king and moves to the next
 * slot or sets cartescelte to 1 until it is set to 2. At 2 the picked card and the slot card trade
 * places and names. Four kings end the game as a win with at least 35 uncovered cards, otherwise
 * as a loss; resetpartita restores the counters for a new game.
 */
using UnityEngine;

public class gestorepartita : MonoBehaviour {

	public int gamestatus=0;
	public int numerore = -1;
	public int turns =1;
	public int trovato_re=0;
	public int cartescelte=0;
	public int tempvalore=0;
		public int tempvalore1=0;
		public int tempvalore2=0;
		public int tempvalore3=0;
	public int tempseme=0;
	public int scoperte=0;
	public GameObject primacarta;
	public GameObject secondacarta;
	public GameObject fireeffect;
	public GameObject lost;
	public GameObject[] GruppoRe;
	public gestionemazzocarte gestmazz;
	public int[] grupposemi;
	public GameObject ctrl;
	public string MethodName;
	public bool firsttime;

		// Use this for initialization
		void Start () {
		Localization.language = "Italian";
	}
	
	// Update is called once per frame
	void Update () {



		// Two cards are picked. Each moves to the anchor object named "Cube" plus the other's
		// name, so they swap places and then names, so that names follow places. The second card is
		// turned up, counted in scoperte and stored at the current king slot, and the next frame reads it.
		if (cartescelte == 2) {


						tempvalore = secondacarta.GetComponent<cartasolitario> ().valore;
						primacarta.GetComponent<movetotarget> ().target = GameObject.Find ("Cube" + secondacarta.name).transform;
						primacarta.GetComponent<movetotarget> ().movenabled = true;

						secondacarta.GetComponent<movetotarget> ().target = GameObject.Find ("Cube" + primacarta.name).transform;
						secondacarta.GetComponent<movetotarget> ().movenabled = true;
		
			secondacarta.GetComponent<cartasolitario>().scoperta = 1;
			GruppoRe [trovato_re] = secondacarta;
			string nome = primacarta.name;
			primacarta.name = secondacarta.name;
			secondacarta.name = nome;
			scoperte++;
			cartescelte = 0;

						
		} else {
			// Reset every frame and set to 1 again below while the slot card is not a king, so a
			// change to 2 made elsewhere is seen on the next frame.
			tempvalore = -1;
			tempseme = -1;
			cartescelte = 0;

						// Nothing happens until the first king slot holds a card.
						if (GruppoRe [0] != null) {

								// Slot trovato_re is the one being filled; its card is turned 180
								// degrees about y if marked uncovered and becomes primacarta for
								// the next swap. Slots 1 to 3 also get attivacarta first.
								if (trovato_re == 0) {

										if (GruppoRe [0].GetComponent<cartasolitario> ().scoperta == 1) {
												GruppoRe [0].transform.Rotate (0, -180, 0);	
												GruppoRe [0].GetComponent<cartasolitario> ().scoperta = 0;
										}

										tempvalore = GruppoRe [0].GetComponent<cartasolitario> ().getvalore ();
										tempseme = GruppoRe [0].GetComponent<cartasolitario> ().getseme ();
										primacarta = GruppoRe [0];

								} else if (trovato_re == 1) {
										GruppoRe [1].GetComponent<cartasolitario> ().attivacarta ();

										if (GruppoRe [1].GetComponent<cartasolitario> ().scoperta == 1) {
												GruppoRe [1].transform.Rotate (0, 180,0);
												GruppoRe [1].GetComponent<cartasolitario> ().scoperta = 0;
										}
										tempvalore = GruppoRe [1].GetComponent<cartasolitario> ().getvalore ();
										tempseme = GruppoRe [1].GetComponent<cartasolitario> ().getseme ();
										primacarta = GruppoRe [1];

								} else if (trovato_re == 2) {
										GruppoRe [2].GetComponent<cartasolitario> ().attivacarta ();

										if (GruppoRe [2].GetComponent<cartasolitario> ().scoperta == 1) {
												GruppoRe [2].transform.Rotate (0, 180, 0);
												GruppoRe [2].GetComponent<cartasolitario> ().scoperta = 0;
										}
										tempvalore = GruppoRe [2].GetComponent<cartasolitario> ().getvalore ();
										tempseme = GruppoRe [2].GetComponent<cartasolitario> ().getseme ();
										primacarta = GruppoRe [2];

								}

								else if (trovato_re == 3) {
										GruppoRe [3].GetComponent<cartasolitario> ().attivacarta ();


										if (GruppoRe [3].GetComponent<cartasolitario> ().scoperta == 1) {
												GruppoRe [3].transform.Rotate (0, 180, 0);
												GruppoRe [3].GetComponent<cartasolitario> ().scoperta = 0;
										}
										tempvalore = GruppoRe [3].GetComponent<cartasolitario> ().getvalore ();
										tempseme = GruppoRe [3].GetComponent<cartasolitario> ().getseme ();
										primacarta = GruppoRe [3];

								}
								// Four kings found with at least 35 cards uncovered is a win, and the score
								// is sent once. With fewer, the loss panel is shown once.
								if (trovato_re == 4 && scoperte >= 35) {
									if (fireeffect.activeSelf == false) {
										fireeffect.SetActive (true);
										SubmitScore ();
										SA.Android.Firebase.Analytics.AN_FirebaseAnalytics.LogEvent ("Partita FINITA");
									}
								} else if (trovato_re == 4 && lost.activeSelf == false && scoperte > 0) {
				
										lost.SetActive (true);
										gamestatus = 0;
								}


								// A slot card of value 10, 20, 30 or 40 counts as a king:
								// trovato_re moves to the next slot and the found card is marked
								// covered. Any other value sets cartescelte to 1.
								if(trovato_re<4) {
										tempvalore = GruppoRe[trovato_re].GetComponent<cartasolitario> ().getvalore ();
									if(tempvalore==10 || tempvalore==20 || tempvalore==30 || tempvalore==40)
									{
										trovato_re++;
										tempvalore=-1;
										GruppoRe[trovato_re-1].GetComponent<cartasolitario>().scoperta=0;
									}
									else
									{
										cartescelte = 1;
									}
								}

						}
				}


	}

	/// <summary>
	/// Returns the highest index 0 to 3 whose grupposemi entry equals seme, since the loop does not
	/// stop at the first match, or -1: with grupposemi {2, 5, 2, -1} and seme 2 it returns 2.
	/// </summary>
	public int checkseme(int seme)
	{
		int i=0;
		int risultato=-1;
			for(i=0;i<=3;i++)
			{
				if(grupposemi[i]==seme)
				{
					
					risultato =  i;
				}
			}
			if(risultato!=-1)
			return risultato;
		else
			return -1;

	}

	/// <summary>
	/// gamestatus ends at 1, as the second assignment wins; every grupposemi entry becomes -1,
	/// while GruppoRe and the picked cards are left as they are.
	/// </summary>
	public void resetpartita()
	{
		lost.SetActive (false);
		fireeffect.SetActive (false);
		scoperte = 0;
		gamestatus =0;
		numerore = -1;
		trovato_re =0;
		gamestatus=1;
		turns =1;		
		cartescelte=0;
		tempvalore=0;
		tempseme=0;
		grupposemi[0]=-1;
		grupposemi[1]=-1;
		grupposemi[2]=-1;
		grupposemi[3]=-1;

	}





	/// <summary>
	/// Calls the method named MethodName on ctrl's components; DontRequireReceiver means no error
	/// when none of them has it.
	/// </summary>
	public void SubmitScore(){

			ctrl.SendMessage (MethodName, SendMessageOptions.DontRequireReceiver);

	
	
		}

}
