/*
 * Runs the dealing and trick resolution of a briscola table for two or four seats, moving card
 * objects that are children of this object. Cards are named "1" to "40" by deck position:
 * mischiamazzobriscola shuffles by swapping those names, and the deal methods draw by looking up
 * the name uscite+1 through GetChild. Played cards sit in bucket; once lanciate reaches numplayer,
 * Update starts a three-second timer, and CallTimer then picks the winner, sends the trick to that
 * seat's pile through resetbucket and tops hands up through daicarte, starting from the winner.
 * Card motion is left to movetotargetbriscola, which is given a target and movenabled.
 */
using UnityEngine;

public class gestionemazzocartebriscola : MonoBehaviour {

	/// <summary>
	/// Pile anchors for seats 1 to 4: resetbucket sends every card of a won trick to the one
	/// matching vincente.
	/// </summary>
	public GameObject p1;
	public GameObject p2;
	public GameObject p3;
	public GameObject p4;
	public GameObject cartavincente;
	public GameObject obj1, obj2;
	public GameObject temp;
	public GameObject gestpart;


	/// <summary>
	/// Hand slot anchors, three per seat; a dealt card goes to the anchor matching the first empty
	/// entry of that seat's cartep array.
	/// </summary>
	public GameObject p1_c1;
	public GameObject p1_c2;
	public GameObject p1_c3;
	public GameObject p2_c1;
	public GameObject p2_c2;
	public GameObject p2_c3;
	public GameObject p3_c1;
	public GameObject p3_c2;
	public GameObject p3_c3;
	public GameObject p4_c1;
	public GameObject p4_c2;
	public GameObject p4_c3;

	/// <summary>
	/// The trump card once generabriscola has drawn it; while it is null daicarte draws one, and
	/// GetChild never returns it.
	/// </summary>
	public GameObject briscola;
	public GameObject briscolapos;

	public GameObject targetp1;
	public GameObject targetp2;
	public GameObject targetp3;
	public GameObject targetp4;

	/// <summary>
	/// Cards played in the current trick; Update compares it with numplayer, and CallTimer sets it
	/// back to 0.
	/// </summary>
	public int lanciate =0;
	/// <summary>
	/// Bucket index of the best card CallTimer found, among trumps or else in the led suit.
	/// </summary>
	public int indexbriscola = 0;
	public int numplayer = 0;
	public int i=0;
	public int prima = 0;
	public int seconda = 0;
	public int mischiate =0;
	public int inizializzate=0;
	/// <summary>
	/// Cards drawn so far; the next card is the child named uscite+1, and at 40 the trump card
	/// itself is dealt.
	/// </summary>
	public int uscite=0;
	public int numerocarte = 0;
	/// <summary>
	/// Cards dealt to each seat; a seat is dealt to only while its count is below 3.
	/// </summary>
	public int possedutep1=0;
	public int possedutep2=0;
	public int possedutep3=0;
	public int possedutep4=0;
	public int turno=0;

	/// <summary>
	/// Played card per bucket index 0 to 3, read by CallTimer and emptied by resetbucket.
	/// </summary>
	public GameObject [] bucket;

	public GameObject [] cartep1;
	public GameObject [] cartep2;
	public GameObject [] cartep3;
	public GameObject [] cartep4;
	public GameObject [] presedap1;
	public GameObject [] presedap2;
	public GameObject [] presedap3;
	public GameObject [] presedap4;
	/// <summary>
	/// Per seat, 1 marks a seat in play; any other value makes dealing and trick resolution skip
	/// that seat.
	/// </summary>
	public int [] playertype;

	/// <summary>
	/// 1-based seat that won the last trick; it sets the dealing order and, together with the
	/// bucket index, the next winner.
	/// </summary>
	public int vincente =1;
	public float timer = 0f;
	public bool timerActive;
	public bool timerEnd = false;
	public float timerMax = 3f; 

		// Use this for initialization
		void Start () {
		// Start allocates every array, so no other method here can run before it without a null
		// array.
		cartep1 = new GameObject[3];
		cartep2 = new GameObject[3];
		cartep3 = new GameObject[3];
		cartep4 = new GameObject[3];
		presedap1 = new GameObject[40];
		presedap2 = new GameObject[40];
		presedap3 = new GameObject[40];
		presedap4 = new GameObject[40];
		bucket= new GameObject[4];
		possedutep1 =0;
		possedutep2 =0;
		possedutep3 =0;
		possedutep4 =0;
		playertype = new int[4];
		timer =0;
		timerEnd = false;
		timerActive = false;

		timerMax = 3f;


		}
	

	void Update () {




		// While the timer runs it advances every frame; otherwise a full trick (four cards with
		// four players, two with two) starts a fresh three-second wait before the trick is
		// resolved.
		if (timerActive == true) {
			CallTimer ();

		} 
		else if ((lanciate == 4 && numplayer == 4)) {
			timer = 0f;
			timerMax = 3f;
			timerEnd = false;
			timerActive = true;
			CallTimer ();
		}
		else if ((lanciate == 2 && numplayer == 2)) {
			timer = 0f;
			timerMax = 3f;
			timerEnd = false;
			timerActive = true;
			CallTimer ();
		}
	

		// turno 2 moves to 3 and turno 4 wraps to 1 on the same frame; 1 and 3 stay as they are.
		if (turno == 2 || turno == 4) {

			if (turno == 4) {
				turno = 1;
			} else {
				turno++;
			}
		}


	}

	/// <summary>
	/// Advances the trick timer and, once timerMax is reached, resolves the trick: any trump beats
	/// every other suit and the highest peso wins among trumps; with no trump the highest peso of
	/// bucket[0]'s suit wins.
	/// </summary>
	public void CallTimer()
	{

		if (!timerEnd) {

			timer += Time.deltaTime;

			if (timer >= timerMax) { 
				Debug.Log ("e ora di scegliere il vincente");
				// Clearing lanciate here keeps Update from starting the timer again for the same
				// trick.
				lanciate = 0;

				GameObject maxbriscola = null;
				indexbriscola = 0;
				// Only active seats count; a later trump replaces the best one only with a
				// strictly higher peso, so on a tie the lower index keeps the win.
				for (int l = 0; l <= 3; l++) { 
					if (playertype [l] == 1) {
						
						if (bucket [l].GetComponent<carta> ().seme == briscola.GetComponent<carta> ().seme) {
							if (maxbriscola == null) {

								maxbriscola = bucket [l];
								indexbriscola = l;
							} else {
								if (bucket [l].GetComponent<carta> ().peso > maxbriscola.GetComponent<carta> ().peso) {

									maxbriscola = bucket [l];
									indexbriscola = l;
								}
							}
						}
					}

				}
				// The new winner is the bucket index counted onward from the current winner,
				// ((vincente - 1 + index) mod 4) + 1: with vincente 3 and index 2, seat 1 wins.
				if (maxbriscola != null) {
					if (vincente == 1) {
						if (indexbriscola == 0) {
							vincente = 1;
						} else if (indexbriscola == 1) {
							vincente = 2;
						} else if (indexbriscola == 2) {
							vincente = 3;
						} else if (indexbriscola == 3) {
							vincente = 4;
						}
					} else if (vincente == 2) {
						if (indexbriscola == 0) {
							vincente = 2;
						} else if (indexbriscola == 1) {
							vincente = 3;
						} else if (indexbriscola == 2) {
							vincente = 4;
						} else if (indexbriscola == 3) {
							vincente = 1;
						}
					} else if (vincente == 3) {
						if (indexbriscola == 0) {
							vincente = 3;
						} else if (indexbriscola == 1) {
							vincente = 4;
						} else if (indexbriscola == 2) {
							vincente = 1;
						} else if (indexbriscola == 3) {
							vincente = 2;
						}
					} else if (vincente == 4) {
						if (indexbriscola == 0) {
							vincente = 4;
						} else if (indexbriscola == 1) {
							vincente = 1;
						} else if (indexbriscola == 2) {
							vincente = 2;
						} else if (indexbriscola == 3) {
							vincente = 3;
						}
					}
					Debug.Log ("vince con  briscola..." + vincente);

				} else {
				
					// With no trump played, bucket[0] sets the suit to follow; a card of any other
					// suit cannot win, whatever its peso.
					GameObject maxcarta = bucket [0];
					indexbriscola = 0;
					for (int j = 0; j <= 3; j++) {
						if (playertype [j] == 1 && bucket [j].GetComponent<carta> ().seme == maxcarta.GetComponent<carta> ().seme) {

							if (bucket [j].GetComponent<carta> ().peso > maxcarta.GetComponent<carta> ().peso) {

								maxcarta = bucket [j];
								indexbriscola = j;
							}
						}
					}
					// Same index-to-seat mapping as for a trump win.
					if (maxcarta != null) {
						if (vincente == 1) {
							if (indexbriscola == 0) {
								vincente = 1;
							} else if (indexbriscola == 1) {
								vincente = 2;
							} else if (indexbriscola == 2) {
								vincente = 3;
							} else if (indexbriscola == 3) {
								vincente = 4;
							}
						} else if (vincente == 2) {
							if (indexbriscola == 0) {
								vincente = 2;
							} else if (indexbriscola == 1) {
								vincente = 3;
							} else if (indexbriscola == 2) {
								vincente = 4;
							} else if (indexbriscola == 3) {
								vincente = 1;
							}
						} else if (vincente == 3) {
							if (indexbriscola == 0) {
								vincente = 3;
							} else if (indexbriscola == 1) {
								vincente = 4;
							} else if (indexbriscola == 2) {
								vincente = 1;
							} else if (indexbriscola == 3) {
								vincente = 2;
							}
						} else if (vincente == 4) {
							if (indexbriscola == 0) {
								vincente = 4;
							} else if (indexbriscola == 1) {
								vincente = 1;
							} else if (indexbriscola == 2) {
								vincente = 2;
							} else if (indexbriscola == 3) {
								vincente = 3;
							}
						}
						Debug.Log ("vince..." + vincente);
					}
				}

				// vincente is already updated here, as resetbucket reads it to choose the pile and
				// daicarte deals from the winner onward.
				timer = 0f;
				timerMax = 3f; 
				timerActive = false;
				turno = vincente;
				resetbucket ();
				daicarte ();
		
			} 
		}
	}
	/// <summary>
	/// Sends the card in each active seat's bucket slot to the winner's pile and empties the slot
	/// for the next trick; null slots are skipped.
	/// </summary>
	public void resetbucket()
	{
		for (int i = 0; i <= 3; i++) {
			if(bucket[i] != null)
				if (playertype [i] == 1) {
					if (vincente == 1) {
						bucket[i].GetComponent<movetotargetbriscola> ().target =p1.transform;
					} else if (vincente == 2) {
						bucket[i].GetComponent<movetotargetbriscola> ().target =p2.transform;
					} else if (vincente == 3) {
						bucket[i].GetComponent<movetotargetbriscola> ().target =p3.transform;
					} else if (vincente == 4) {
						bucket[i].GetComponent<movetotargetbriscola> ().target =p4.transform;
					}
					bucket [i].GetComponent<movetotargetbriscola> ().movenabled = true;
					bucket [i] = null;
				}
		}
	}

	/// <summary>
	/// Counts calls in inizializzate; no method shown here reads it.
	/// </summary>
	public void AddInit()
	{
		inizializzate++;
	}
	/// <summary>
	/// Returns the first object in this hierarchy with the given name, inactive ones and this
	/// object included, skipping the trump card; returns null when nothing else matches.
	/// </summary>
	public GameObject GetChild(string name)
	{
		foreach(Transform g in this.GetComponentsInChildren(typeof(Transform),true))
		if (g.gameObject.name == name)
		{
				if (g.gameObject != briscola)
					return g.gameObject;
		}
		return null;
	}

	public void mischiamazzobriscola()
	{
		
		mischiate = 0;
		// Makes 61 swaps (mischiate 0 to 60), each trading the names of two cards picked from "1"
		// to "40" (the int Random.Range excludes 41), so draw order changes while the objects stay
		// put; picking the same number twice leaves that swap without effect.
		while(mischiate <= 60)
		{	
			prima = Random.Range (1, 41);
			seconda = Random.Range (1, 41);
			obj1 = GetChild (prima.ToString());
			obj2 = GetChild (seconda.ToString());
			string temp = obj1.name;
			obj1.name = obj2.name;
			obj2.name = temp;
			mischiate++;
		}

	}
	/// <summary>
	/// Calls giracarta, after setting attiva to 0, on every card marked scoperta 1, then shuffles
	/// and deals.
	/// </summary>
	public void posizionacarte()
	{
	
		for (int i = 1; i <= 40; i++) {
			temp = GetChild (i.ToString ());
			if (temp.GetComponent<carta> ().scoperta == 1) {
				temp.GetComponent<carta> ().attiva = 0;
				temp.GetComponent<carta> ().giracarta ();
			}
		}
		mischiamazzobriscola ();
		daicarte ();




	}

	/// <summary>
	/// Deals nothing once 40 cards are out. Otherwise each seat, starting with vincente and going
	/// round 1, 2, 3, 4, gets three draw attempts, which its deal method accepts only while it
	/// holds fewer than three; with vincente 3 the order is 3, 4, 1, 2. With briscola still null,
	/// the trump follows the first deal: the 13th card with four seats, the 7th with two.
	/// </summary>
	public void daicarte()
	{
		if(uscite<40){

				if(vincente == 1)
				{
				for(i=1;i<=3;i++)
				{
					daicarteap1 ();
				}
				for(i=1;i<=3;i++)
				{
					daicarteap2 ();
				}
				for(i=1;i<=3;i++)
				{
					daicarteap3 ();
				}
				for(i=1;i<=3;i++)
				{
					daicarteap4 ();
				}

			
			}
			else if(vincente == 2)
				{
				for(i=1;i<=3;i++)
				{
					daicarteap2 ();
				}
				for(i=1;i<=3;i++)
				{
					daicarteap3 ();
				}
				for(i=1;i<=3;i++)
				{
					daicarteap4 ();
				}
				for(i=1;i<=3;i++)
				{
					daicarteap1 ();
				}
			
			}
		if(vincente == 3)
			{
			for(i=1;i<=3;i++)
				{
					daicarteap3 ();
				}
				for(i=1;i<=3;i++)
				{
					daicarteap4 ();
				}
				for(i=1;i<=3;i++)
				{
					daicarteap1 ();
				}
				for(i=1;i<=3;i++)
				{
					daicarteap2 ();
				}
			
			}
		if(vincente == 4)
			{
			for(i=1;i<=3;i++)
				{
					daicarteap4 ();
				}
				for(i=1;i<=3;i++)
				{
					daicarteap1 ();
				}
				for(i=1;i<=3;i++)
				{
					daicarteap2 ();
				}
				for(i=1;i<=3;i++)
				{
					daicarteap3 ();
				}
				
			
			}
		

			if (briscola == null) {
				generabriscola();
			}
				

		}

	}

	/// <summary>
	/// Deals one card to seat 1 when it is active and holds fewer than three: the child named
	/// uscite+1, or the trump once uscite is 40. The card takes the first empty cartep1 slot and
	/// starts moving to that slot's anchor.
	/// </summary>
	public void daicarteap1()
	{
		if (playertype [0] == 1) {
			if (possedutep1 < 3) {
				possedutep1++;
				GameObject carta;

				// Example: the trump is drawn as card 13, cards 14 to 40 follow by name, then with
				// uscite at 40 the trump itself is dealt and uscite becomes 41.
				if (uscite == 40) {
					carta = briscola;
				} else {
					carta = GetChild((uscite+1).ToString());
				}
				carta.GetComponent<Renderer> ().enabled = true;
				uscite++;

				if (cartep1 [0] == null) {	

					carta.GetComponent< movetotargetbriscola > ().target = p1_c1.transform;
					cartep1 [0] = carta;



				} else if (cartep1 [1] == null) {

					carta.GetComponent< movetotargetbriscola > ().target = p1_c2.transform;
					cartep1 [1] =  carta;

				
				}
				else if (cartep1 [2] == null) {

					carta.GetComponent<movetotargetbriscola > ().target = p1_c3.transform;
					cartep1 [2] = carta;
					
				}
				carta.GetComponent< movetotargetbriscola > ().movenabled = true;


			}
		} else {
			Debug.Log (playertype[0]);

		

		}
	}

	/// <summary>
	/// Same as daicarteap1 for seat 2, except that the card is turned 90 degrees about z and
	/// giracarta is called on it.
	/// </summary>
	public void daicarteap2()
	{
		if (playertype [1] == 1) {
		if (possedutep2 < 3) {
			possedutep2++;
			GameObject carta;

			if (uscite == 40) {
				carta = briscola;
			} else {
				carta = GetChild ((uscite + 1).ToString ());
			}

			carta.GetComponent< Renderer > ().enabled = true;
			carta.transform.Rotate (0, 0, 90);
			carta.GetComponent<carta> ().giracarta ();

			uscite++;


			if (cartep2 [0] == null) {
					
				carta.GetComponent< movetotargetbriscola > ().target = p2_c1.transform;
				cartep2 [0] = carta;
				
				
				
			} else if (cartep2 [1] == null) {
					
				carta.GetComponent<movetotargetbriscola> ().target =  p2_c2.transform;
				cartep2[1] =  carta;
					
				
			} else if (cartep2 [2] == null) {
					
				carta.GetComponent<movetotargetbriscola > ().target = p2_c3.transform;
				cartep2 [2] =  carta;

			}

			carta.GetComponent< movetotargetbriscola > ().movenabled = true;
		}
	}

}
	/// <summary>
	/// Seat 3 version: giracarta is called, with no extra rotation.
	/// </summary>
	public void daicarteap3()
	{
		if (playertype [2] == 1) {
		if (possedutep3 < 3) {
			possedutep3++;
			GameObject carta;

			if (uscite == 40) {
				carta = briscola;
			} else {
				carta = GetChild((uscite+1).ToString());
			}


			carta.GetComponent< Renderer > ().enabled = true;
			carta.GetComponent<carta> ().giracarta ();

			uscite++;


			if (cartep3 [0] == null) {
					
				carta.GetComponent< movetotargetbriscola > ().target = p3_c1.transform;
				cartep3 [0] =  carta;
				
				
				
			} else if (cartep3 [1] == null) {
					
				carta.GetComponent< movetotargetbriscola > ().target = p3_c2.transform;
				cartep3 [1] =  carta;
					
				
			} else if (cartep3 [2] == null) {
					
				carta.GetComponent< movetotargetbriscola > ().target = p3_c3.transform;
				cartep3 [2] =  carta;

			}
			carta.GetComponent< movetotargetbriscola > ().movenabled = true;
		}
	}
}

	/// <summary>
	/// Seat 4 version: the card is turned -90 degrees about z, then giracarta is called.
	/// </summary>
	public void daicarteap4()
	{
		if (playertype [3] == 1) {
			if (possedutep4 < 3) {
				possedutep4++;
				GameObject carta;


				if (uscite == 40) {
					carta = briscola;
				} else 
				{
					carta= GetChild((uscite+1).ToString());
				}
				
				carta.GetComponent<Renderer> ().enabled = true;
				carta.transform.Rotate(0,0,-90);
				carta.GetComponent<carta>().giracarta();
				uscite++;

				if (cartep4 [0] == null) {	

					carta.GetComponent<movetotargetbriscola > ().target = p4_c1.transform;
					cartep4 [0] =  carta;

				} else if (cartep4 [1] == null) {

					carta.GetComponent<movetotargetbriscola > ().target = p4_c2.transform;
					cartep4 [1] =  carta;

				}
				else if (cartep4 [2] == null) {

					carta.GetComponent<movetotargetbriscola > ().target = p4_c3.transform;
					cartep4 [2] =  carta;
				}

				carta.GetComponent<movetotargetbriscola > ().movenabled = true;
			}
		}

	}

	/// <summary>
	/// Draws the next numbered card as trump, shows it, sends it to briscolapos and counts it in
	/// uscite; from then on GetChild skips it.
	/// </summary>
	public void generabriscola(){
		
		GameObject carta;			
		carta= GetChild((uscite+1).ToString());				
		carta.GetComponent<Renderer> ().enabled = true;
		carta.GetComponent<movetotargetbriscola > ().movenabled = true;
		carta.GetComponent<movetotargetbriscola > ().target = briscolapos.transform;
		briscola = carta;					
		uscite++;
	}

	/// <summary>
	/// Returns the slot 0 to 2 of seat 1's hand holding a card with the same valore and seme as
	/// carta, checking slots in order and skipping empty ones, or -1 when none matches.
	/// </summary>
	public int checkcartep1(GameObject carta)
	{
		if (cartep1 [0] != null) {
			if (carta.GetComponent<carta> ().valore == cartep1 [0].GetComponent<carta> ().valore) {
				if (carta.GetComponent<carta> ().seme == cartep1 [0].GetComponent<carta> ().seme) {
					return 0;
				}
			}
		}
		if (cartep1 [1] != null) {
			if (carta.GetComponent<carta> ().valore == cartep1 [1].GetComponent<carta> ().valore) {
				if (carta.GetComponent<carta> ().seme == cartep1 [1].GetComponent<carta> ().seme) {		
					return 1;
				}
			}
		}
		if (cartep1 [2] != null) {
			if (carta.GetComponent<carta> ().valore == cartep1 [2].GetComponent<carta> ().valore) {
				if (carta.GetComponent<carta> ().seme == cartep1 [2].GetComponent<carta> ().seme) {
					return 2;	
				}
			}
		}



		return -1;


	}

	/// <summary>
	/// Same lookup over seat 2's hand.
	/// </summary>
	public int checkcartep2(GameObject carta)
	{
		if (cartep2 [0] != null) {
			if (carta.GetComponent<carta> ().valore == cartep2 [0].GetComponent<carta> ().valore) {
				if (carta.GetComponent<carta> ().seme == cartep2 [0].GetComponent<carta> ().seme) {
					return 0;
				}
			}
		}
		if (cartep2 [1] != null) {
			if (carta.GetComponent<carta> ().valore == cartep2 [1].GetComponent<carta> ().valore) {
				if (carta.GetComponent<carta> ().seme == cartep2 [1].GetComponent<carta> ().seme) {		
					return 1;
				}
			}
		}
		if (cartep2 [2] != null) {
			if (carta.GetComponent<carta> ().valore == cartep2 [2].GetComponent<carta> ().valore) {
				if (carta.GetComponent<carta> ().seme == cartep2 [2].GetComponent<carta> ().seme) {
					return 2;	
				}
			}
		}



		return -1;


		
	}

	/// <summary>
	/// Same lookup over seat 3's hand.
	/// </summary>
	public int checkcartep3(GameObject carta)
	{
		if (cartep3 [0] != null) {
			if (carta.GetComponent<carta> ().valore == cartep3 [0].GetComponent<carta> ().valore) {
				if (carta.GetComponent<carta> ().seme == cartep3 [0].GetComponent<carta> ().seme) {
					return 0;
				}
			}
		}
		if (cartep3 [1] != null) {
			if (carta.GetComponent<carta> ().valore == cartep3 [1].GetComponent<carta> ().valore) {
				if (carta.GetComponent<carta> ().seme == cartep3 [1].GetComponent<carta> ().seme) {		
					return 1;
				}
			}
		}
		if (cartep3 [2] != null) {
			if (carta.GetComponent<carta> ().valore == cartep3 [2].GetComponent<carta> ().valore) {
				if (carta.GetComponent<carta> ().seme == cartep3 [2].GetComponent<carta> ().seme) {
					return 2;	
				}
			}
		}
		

		return -1;

	

	}

	/// <summary>
	/// Same lookup over seat 4's hand.
	/// </summary>
	public int checkcartep4(GameObject carta)
	{
		if (cartep4 [0] != null) {
			if (carta.GetComponent<carta> ().valore == cartep4 [0].GetComponent<carta> ().valore) {
				if (carta.GetComponent<carta> ().seme == cartep4 [0].GetComponent<carta> ().seme) {
					return 0;
				}
			}
		}
		if (cartep4 [1] != null) {
			if (carta.GetComponent<carta> ().valore == cartep4 [1].GetComponent<carta> ().valore) {
				if (carta.GetComponent<carta> ().seme == cartep4 [1].GetComponent<carta> ().seme) {		
					return 1;
				}
			}
		}
		if (cartep4 [2] != null) {
			if (carta.GetComponent<carta> ().valore == cartep4 [2].GetComponent<carta> ().valore) {
				if (carta.GetComponent<carta> ().seme == cartep4 [2].GetComponent<carta> ().seme) {
					return 2;	
				}
			}
		}
		

		return -1;
		
	}

	/// <summary>
	/// Starts the trick timer only when turno is 4, then advances it once.
	/// </summary>
	public void sceglivincente()
	{
		if (turno == 4) {
			timerActive = true;
			CallTimer ();
		}
	}


}
