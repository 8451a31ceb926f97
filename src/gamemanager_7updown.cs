/*
 * Runs the client side of a two-dice 7 Up/Down table, where stakes go on a total below 7, exactly
 * 7 or above 7. A round runs through the public methods, which are reachable through the static
 * instance. The timer update opens and closes the betting window. Local and remote bets animate
 * chips into one of three bet areas and add to the area totals. The dice result plays the roll and
 * marks the winning area. ResetData then settles the round. totalbet_amount and winning_amount are
 * shared state: they build up during the round and ResetData reads and zeroes them, so the local
 * payout must be recorded before ResetData runs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using SocketIO_tp;
using tp;
using UnityEngine.SceneManagement;
public class gamemanager_7updown: MonoBehaviour
{
    public MeshRenderer dice1_mesh, dice2_mesh;
	public Text[] Total_mybet_Text;
	/// <summary>
	/// Opponent seats, matched against server user ids by their userid string. ResetData picks
	/// random indices 0 to 4 from this list, so it needs at least five entries.
	/// </summary>
	public List<opponenet_player_scripts> players_opppent_profile;
	
	
	/// <summary>
	/// Multiplier, not the stake itself: every local bet stakes ten times this value, so the
	/// default of 10 stakes 100.
	/// </summary>
	public int selected_bet_amount;
	public Text PlaceBet_time_txt;
	/// <summary>
	/// Bet areas indexed by bet type minus one: 0 is below 7, 1 is exactly 7, 2 is above 7. Each
	/// area's children serve both as landing spots for new chips and as the chips themselves.
	/// </summary>
	public Transform [] type_bets_transform;
	public GameObject Coin_prefab;
	public Sprite[] betsimages;//	0 - 100, 1 - 500, 2 - 1000, 3 - 10000, 4 - 50000	Small coin img

	/// <summary>
	/// Index 0 is the local player's seat, where own chips start and payouts land. Index 1 is the
	/// fallback seat for bettors not found among the opponents.
	/// </summary>
	public Transform [] users;
    public Text online_player_count, name;
    public RawImage profile;
    public Sprite [] Cards;
  
	
    public GameObject [] Dice_1;
    public GameObject [] Dice_0;
    public GameObject Dices_prnt;
    public Sprite Back_Card_sprite;
  
   

    public Text[] Last_trumps_texts;
    public GameObject history_prefav;
    public Transform history_context;
    public Sprite isandar_sprite;
	public GameObject startbetting,stopbetting,andar_animatable_onject,bahar_animatable_onject;

	public GameObject message_pnl;

	public Text coins_user;
	public Text message_txt;

	public Animator dice_staretgameanimation;
	public Animator openbell_animation;

	public Animator dice_1_animation, dice_pot_animation, dice_2_animation;
	
	public GameObject win_amount_animation;
	public Sprite loss_txt_sprite;
	void Start()
	{
		dice1_mesh.material = GlobalGameManager.instance.sevenupdownmaterial;
		dice2_mesh.material = GlobalGameManager.instance.sevenupdownmaterial;
		referesh_usercoins();

		// The online count is a random number from 100 to 499 and does not come from the server.
		online_player_count.text="Online - "+ UnityEngine.Random.Range(100, 500);
		name.text=GlobalGameManager.instance.GetPlayerPersonalDetails().userName;

		selected_bet_amount = 10;
	}

     public int trumpcardno,cardcount;
	 public GameObject dice_result_pnl;
	 

    public void select_bet_amount(int amount)
	{
      selected_bet_amount = amount;
	 }
    #region GETTING USER WALLET
    internal void onupdate_wallet_amount(float v)
	{
		coins_user.text = v.ToString();
	}
    #endregion    

    /// <summary>
    /// Rebuilds the history strip from scratch. Old entries are queued for destruction and one new
    /// entry is made per record. An entry gets the alternate sprite when its isAndar string
    /// contains the character "1" anywhere.
    /// </summary>
    public void set_history(List<socket_controller_7updown.last_history> data) {
         
          foreach(Transform tr in history_context)
          {
                    
		    	Destroy(tr.gameObject);
		  }
		 data.ForEach(g => {

		 GameObject gm= Instantiate(history_prefav,history_context);
               Debug.Log("isandar = "+ g.isAndar);

               if (g.isAndar.Contains("1"))
               {
                    gm.GetComponent<Image>().sprite=isandar_sprite;
               }
                 
         });
        
   
    }

    public void settrumpcard(int cardsindex,int cardno)
    {
        trumpcardno = cardno;
     }
    /// <summary>
    /// Pulses the object twice, each time scaling it to 1.05 and back to 1 over 0.25s steps, for
    /// one second in total.
    /// </summary>
    public IEnumerator animate_winobject(GameObject gm)
	{
		gm.transform.DOScale(new Vector3(1.05f,1.05f, 1.05f), 0.25f);
		yield return new WaitForSeconds(0.25f);
		gm.transform.DOScale(new Vector3(1f, 1f,1f), 0.25f);
		yield return new WaitForSeconds(0.25f);
		Debug.Log("animation playing "+gm.name);
		gm.transform.DOScale(new Vector3(1.05f, 1.05f, 1.05f), 0.25f);
		yield return new WaitForSeconds(0.25f);
		gm.transform.DOScale(new Vector3(1f, 1f, 1f), 0.25f);
		yield return new WaitForSeconds(0.25f);
	}
	/// <summary>
	/// Shows the banner for two seconds, then only deactivates it, so the same panel can be reused
	/// each round.
	/// </summary>
	public IEnumerator start_betting_stop_betting_destroy(GameObject pnl)
	{
		pnl.GetComponent<AnimatableObject>().Animate(true);
		pnl.SetActive(true);
	yield return new WaitForSeconds(2f);
        pnl.SetActive(false);

	}
    /// <summary>
    /// Writes at most ten values, and stops early when the list is shorter. Rank numbers are turned
    /// into letters in place in the caller's list ("1" becomes A, "11" J, "12" Q, "13" K), so the
    /// caller sees the converted strings afterwards. Last_trumps_texts needs as many entries as
    /// values written.
    /// </summary>
    public void set_10_History_trump_texts(List<string> lastTrumps)
    {
		for (int i = 0; i < 10; i++)
		{
			if (lastTrumps.Count <= i)
			{
				break;
			}

			if (lastTrumps[i] == "11")
			{
				lastTrumps[i] = "J";
			}
			if (lastTrumps[i] == "12")
			{
				lastTrumps[i] = "Q";
			}
			if (lastTrumps[i] == "13")
			{
				lastTrumps[i] = "K";
			}
			if (lastTrumps[i] == "1")
			{
				lastTrumps[i] = "A";
			}
			
			if (lastTrumps.Count>i)
			{
                Last_trumps_texts[i].text = lastTrumps[i];
            }
          

		}


    }
	public void exit()
    {


		StartCoroutine(exit_couruntine());



    }
	/// <summary>
	/// Tears down the socket singletons first, then waits half a second before resetting and
	/// disconnecting the 7updown socket. It then restores background music and loads scene 0.
	/// </summary>
	public IEnumerator exit_couruntine()
	{

		if (SocketIOComponent.instance != null) Destroy(SocketIOComponent.instance.gameObject);
		if (TestSocketIO.Instance != null) Destroy(TestSocketIO.Instance.gameObject);
		if (DataManager.Instance != null) Destroy(DataManager.Instance.gameObject);
		yield return new WaitForSeconds(0.5f);
		socket_controller_7updown.instance.SetSocketState(SocketState.NULL);
		socket_controller_7updown.instance.socketManager.Socket.Disconnect();

		SoundManager.instance.ToggleBgMusic(true);
		SceneManager.LoadScene(0);


	}







	/// <summary>
	/// Expects at least two values. The result panel stays visible until startdice_roll finishes,
	/// about five seconds later.
	/// </summary>
	public void oNDICE_RESULT(float [] dices)
	{
		
		
		dice_result_pnl.SetActive(true);

		Debug.LogError("dice Values = "+dices[0]);
		Debug.LogError("dice Values = " + dices[1]);

		dice_pot_animation.Play("pot_move_to_center");
		
		StartCoroutine(startdice_roll(dices));
	}
	public GameObject exact_7_win_prefab, Below_7_win_prefab, Above_7_win_prefab;

	public int winning_amount;
	/// <summary>
	/// After the pot animation, each die's animator plays a state named "Dice" plus its rounded
	/// value, so an animator state must exist for each face. The sum picks the winning area: 3+4
	/// gives exact 7, 5+6=11 gives above 7, and 1+2=3 gives below 7.
	/// </summary>
	public IEnumerator startdice_roll(float [] dices)
	{

		
		yield return new WaitForSeconds(2f);
		Debug.LogError("DiceA0"+Convert.ToInt32(dices[0]));

		SoundManager.instance.playdice_rollsound();
		Debug.LogError("DiceA0" + Convert.ToInt32(dices[1]));
		dice_1_animation.Play("Dice" + Convert.ToInt32(dices[0]), 0);
		dice_2_animation.Play("Dice" + Convert.ToInt32(dices[1]), 0);
	

		yield return new WaitForSeconds(3f);
		

		int diceresult=Convert.ToInt32(dices[0])+ Convert.ToInt32(dices[1]);
		if (diceresult==7)
        {
			// The marker is created as a child of the area transform. ResetData finds it later
			// only because its clone name, the prefab name plus Unity's "(Clone)", contains "Win".
			GameObject gm=Instantiate(exact_7_win_prefab, Exact_7_win);

			gm.gameObject.SetActive(true);
			gm.GetComponent<AnimatableObject>().Animate(true);

        }
        
		else if(diceresult>7)
        {
			GameObject gm2 = Instantiate(Above_7_win_prefab, Above_7_win);
			gm2.gameObject.SetActive(true);
			gm2.GetComponent<AnimatableObject>().Animate(true);
		}
		else
        {
			GameObject gm3 = Instantiate(Below_7_win_prefab, Below_7_win);

			gm3.gameObject.SetActive(true);
			gm3.GetComponent<AnimatableObject>().Animate(true);
		}
		dice_pot_animation.Play("center_to_previus_back_dice");
		dice_result_pnl.SetActive(false);

	}

	/// <summary>
	/// Parents for the win markers, which ResetData clears at the start of the next round.
	/// </summary>
	public Transform Exact_7_win, Below_7_win, Above_7_win;
	/// <summary>
	/// Sum of the local player's stakes in the current round. Only click_place_bet_ adds to it, and
	/// ResetData zeroes it.
	/// </summary>
	public int totalbet_amount;
	public Text above7_total, Exact7_total, Below7_total;
	public Transform chipparent;
	/// <summary>
	/// Only the local player's entry is kept. It overwrites rather than adds, so a second update
	/// for the same user replaces the first.
	/// </summary>
	public void onWinner_Update(int userid, int betamount)
    {
        if (userid==GlobalGameManager.USER_ID)
        {
			winning_amount = betamount;

			Debug.LogError("wining amount getting = " + betamount);

		}
       
    }
    

    /// <summary>
    /// Settles the round. It clears totals and win markers, sorts own chips by value, shows the net
    /// result, pays winning chips back to the local seat and sends the rest away. It then announces
    /// a new betting phase.
    /// </summary>
    public void ResetData()
	{



       
		foreach(Text t in Total_mybet_Text)
		{
			t.text = "0";
		}
		above7_total.text = "0";
		Below7_total.text = "0";
		Exact7_total.text = "0";
		foreach (Transform gm in Exact_7_win)
        {
			if (gm.name.Contains("Win"))
			{
				gm.GetComponent<AnimatableObject>().Animate(false);
				// The one-second delay lets the marker play its hide animation before it is
				// destroyed.
				Destroy(gm.gameObject, 1f);

			}
		}

		foreach (Transform gm in Below_7_win)
		{
			if (gm.name.Contains("Win"))
			{
				gm.GetComponent<AnimatableObject>().Animate(false);
				Destroy(gm.gameObject, 1f);

			}
		}
		foreach (Transform gm in Above_7_win)
		{
			if (gm.name.Contains("Win"))
			{
				gm.GetComponent<AnimatableObject>().Animate(false);
				Destroy(gm.gameObject, 1f);

			}
		}
		/*detect WInning game objects*/
		List<GameObject> onlywin_chip = new List<GameObject>();
		List<GameObject> chip_10 = new List<GameObject>();
		List<GameObject> chip_50 = new List<GameObject>();
		List<GameObject> chip_100 = new List<GameObject>();
		List<GameObject> chip_1000 = new List<GameObject>();
		List<GameObject> chip_5000 = new List<GameObject>();
		foreach (Transform tc in type_bets_transform)
		{
			foreach(Transform coin in tc)
			{
				if (coin.name.Contains("7updowncoin@"))
				{
					// Chip names must hold the amount between '@' and the first '_', so
					// "7updowncoin@100_b" gives 100. Other values are parsed but not collected.
					int amt=Convert.ToInt32(coin.name.Split('@')[1].Split('_')[0]);
					if (amt==10)
					{
						chip_10.Add(coin.gameObject);
					}
					else if (amt == 50)
					{
						chip_50.Add(coin.gameObject);
					}
					else if (amt== 100)
					{
						chip_100.Add(coin.gameObject);
					}
					else if (amt == 1000)
					{
						chip_1000.Add(coin.gameObject);
					}
					else if (amt == 5000)
					{
						chip_5000.Add(coin.gameObject);
					}

				}
			}
		}
		// The net result is stake total against payout. With bets of 300 and a win of 0 the seat
		// shows "-300". With 100 staked and 250 won it shows "+150". Equal values show nothing.
		int wintemp = winning_amount;

		winning_amount = 0;
		int temp_totbet = totalbet_amount;
		totalbet_amount = 0;
		if (temp_totbet > wintemp)
        {
			int dd = temp_totbet - wintemp;


			GameObject gm2 = Instantiate(win_amount_animation, users[0]);

			gm2.GetComponent<Image>().sprite = loss_txt_sprite;
			gm2.transform.Find("Text").GetComponent<Text>().color = Color.red;
			gm2.transform.Find("Text").GetComponent<Text>().text = "-" + dd;
            gm2.transform.Find("coin").gameObject.SetActive(false);
            gm2.transform.Find("crown").gameObject.SetActive(false);
            gm2.GetComponent<Animator>().Play("win_amount_txt_animation");
			Destroy(gm2, 3f);

		}
        else if (temp_totbet != wintemp)
        {
			int temp = wintemp - temp_totbet;


			GameObject gm2 = Instantiate(win_amount_animation, users[0]);

			gm2.transform.Find("Text").GetComponent<Text>().text = "+" +temp;
			gm2.transform.Find("coin").gameObject.SetActive(true);
			gm2.transform.Find("crown").gameObject.SetActive(true);
			gm2.GetComponent<Animator>().Play("win_amount_txt_animation");

			Destroy(gm2, 3f);

		}


		
		Debug.LogError("wininng amount reset daTA = " + wintemp);
		// Chips covering the payout are chosen greedily from 5000 down to 10. For a payout of 6200
		// with one 5000 chip and two 1000 chips, it takes the 5000 chip, then one 1000 chip,
		// leaving 200 for smaller chips. A denomination with too few chips gives up all it has and
		// leaves the rest to smaller ones.
		if (wintemp >= 5000)
		{
			
			int k = wintemp / 5000;

            if (k < chip_5000.Count)
            {
				wintemp = wintemp - ((k) * 5000);
				
				onlywin_chip.AddRange(chip_5000.GetRange(0, k));
			}
            else
            {
				wintemp = wintemp - (chip_5000.Count) * 5000;

				onlywin_chip.AddRange(chip_5000.GetRange(0, chip_5000.Count));
			}
			
			
		}
		if (wintemp >= 1000)
		{
			
			int k = wintemp / 1000;
			if (k < chip_1000.Count) { 
			wintemp = wintemp - ((k) * 1000);
			
			
			onlywin_chip.AddRange(chip_1000.GetRange(0, k));
			}
            else
            {
				wintemp = wintemp - (chip_1000.Count) * 1000;

				onlywin_chip.AddRange(chip_1000.GetRange(0, chip_1000.Count));
			}
		}
		if (wintemp >= 100)
		{
			
			int k = wintemp / 100;
			if (k < chip_100.Count) { 
			wintemp = wintemp - ((k) * 100);
			
			
			onlywin_chip.AddRange(chip_100.GetRange(0, k));
			}
            else
            {
				wintemp = wintemp - (chip_100.Count) * 100;

				onlywin_chip.AddRange(chip_100.GetRange(0, chip_100.Count ));
			}
		}
		if (wintemp >= 50)
		{
			int k = wintemp / 50;
			if (k < chip_50.Count) { 
			wintemp = wintemp - ((k) * 50);
			
			onlywin_chip.AddRange(chip_50.GetRange(0, k));
            }
            else
            {
				wintemp = wintemp - (chip_50.Count) *50;

				onlywin_chip.AddRange(chip_50.GetRange(0, chip_50.Count ));
			}
		}
		if (wintemp >= 10)
		{
			int k = wintemp / 10; 
			if (k < chip_10.Count) { 
			wintemp = wintemp - ((k) * 10);
			onlywin_chip.AddRange(chip_10.GetRange(0, k));
			chip_10.RemoveRange(0, k);
			}
            else
            {
                wintemp -= (chip_10.Count) * 10;
				onlywin_chip.AddRange(chip_10.GetRange(0, chip_10.Count));
				chip_10.RemoveAll(x => true);



			}

		}
		// A leftover under 10 is rounded up with one more 10 chip if any remain. The RemoveRange
		// and RemoveAll calls above keep that chip from being one already taken.
		if (wintemp < 10&& chip_10.Count>0 && wintemp!=0)
		{
			onlywin_chip.Add(chip_10[0]);

		}

		Debug.LogError("WIN gAMEOBJECTS CHIPS COUNT  = " + onlywin_chip.Count);
		foreach(GameObject g in onlywin_chip)
        {



			// Reparenting takes the winning chips out of the bet areas at once, so the loops below
			// never send them to another seat.
			g.transform.SetParent(users[0]);
			g.transform.DOMove(users[0].transform.position, 1f);
			Destroy(g.gameObject, 1.2f);
		}









		Debug.Log("resetdata gamecontroller" + type_bets_transform);
		foreach (Transform t in type_bets_transform)
		{
			foreach (Transform tr in t)
			{
				if (tr.name.Contains("7updowncoin"))
				{



					// Each remaining chip has a one-in-three chance (Random.Range(0,3) gives 0, 1
					// or 2) of going to a random opponent. That opponent also gets a made-up
					// result from -5000 to 19999; zero shows nothing. Every other chip goes to
					// users[1].
					if (UnityEngine.Random.Range(0, 3) == 1)
					{
						int selecetd = UnityEngine.Random.Range(0, 5);
						int temp = UnityEngine.Random.Range(-5000, 20000);
						if (temp > 0)
						{
							int temp2 = temp;
							GameObject gm2 = Instantiate(win_amount_animation, players_opppent_profile[selecetd].transform);

							gm2.transform.Find("Text").GetComponent<Text>().text = "+" + temp2;
							gm2.transform.Find("coin").gameObject.SetActive(true);
							gm2.transform.Find("crown").gameObject.SetActive(true);
							gm2.GetComponent<Animator>().Play("win_amount_txt_animation");

							Destroy(gm2, 3f);

						}
						else if (temp != 0)
						{
							int temp2 = -temp;


							GameObject gm2 = Instantiate(win_amount_animation, players_opppent_profile[selecetd].transform);


							gm2.GetComponent<Image>().sprite = loss_txt_sprite;
							gm2.transform.Find("Text").GetComponent<Text>().color = Color.red;
							gm2.transform.Find("Text").GetComponent<Text>().text = "-" + temp2;
							gm2.transform.Find("coin").gameObject.SetActive(false);
							gm2.transform.Find("crown").gameObject.SetActive(false);
							gm2.GetComponent<Animator>().Play("win_amount_txt_animation");

							Destroy(gm2, 3f);

						}




						tr.transform.DOMove(players_opppent_profile[selecetd].transform.position, 1f);
						Destroy(tr.gameObject, 1f);
						/*To Opponent Profile*/
					}
					else
					{
						tr.transform.DOMove(users[1].transform.position, 1f);
						Destroy(tr.gameObject, 1f);
						/*To My Profile Profile*/
					}


				}
			}
			// Chips from the first pass are still children here, because their destruction is
			// delayed by one second. Each therefore gets a second random target and is reparented
			// under it.
			foreach (Transform tr in t)
			{
				if (tr.name.Contains("7updowncoin"))
				{
					if (UnityEngine.Random.Range(0, 3) == 1)
					{
						int selecetd = UnityEngine.Random.Range(0, 5);


						tr.transform.SetParent(players_opppent_profile[selecetd].transform);
						tr.transform.DOMove(players_opppent_profile[selecetd].transform.position, 1f);
						Destroy(tr.gameObject, 1f);
						/*To Opponent Profile*/
					}
					else
					{
						tr.transform.SetParent(users[1]);

						tr.transform.DOMove(users[1].transform.position, 1f);
						Destroy(tr.gameObject, 1f);
						/*To My Profile Profile*/
					}


				}
			}
		}
	

		/*Start Betting*/
		SoundManager.instance.Play_startbetting_TXT_Sound();

		StartCoroutine(start_betting_stop_betting_destroy(startbetting));



	}


	public void referesh_usercoins()
    {

    }




	/// <summary>
	/// The stake is selected_bet_amount times 10 and is checked against the first gamePoints entry.
	/// When the stake is not below it, the bet still goes ahead if bonusCoins exceeds
	/// selected_bet_amount and the stake minus one tenth is below gamePoints. For example, with
	/// selection 10 and gamePoints 100, the stake of 100 fails the first test but passes if
	/// bonusCoins exceeds 10, since 90 is below 100.
	/// </summary>
	public void click_place_bet(int type)
	{ if(!(selected_bet_amount * 10 < float.Parse(GlobalGameManager.instance.GetPlayerPersonalDetails().gamePoints[0])))
        {
			if (!(selected_bet_amount < GlobalGameManager.instance.GetPlayerPersonalDetails().bonusCoins) || !(selected_bet_amount * 10 - selected_bet_amount < float.Parse(GlobalGameManager.instance.GetPlayerPersonalDetails().gamePoints[0])))
            {
				message_pnl.SetActive(true);
				message_txt.text = "insufficient balance.";
				return;/*Show Message For Not Sufficient Balance*/
			}
		}
		
		StartCoroutine(click_place_bet_(type));

	}

	/// <summary>
	/// Acts only while the countdown text is visible, so clicks outside the betting window do
	/// nothing.
	/// </summary>
	public IEnumerator click_place_bet_(int type)
    {
		int selected_betamount_= selected_bet_amount * 10;
		if (PlaceBet_time_txt.gameObject.active)
		{
			
			SoundManager.instance.PlaychipSound();
			SoundManager.instance.PlaychipSound();
			totalbet_amount += selected_betamount_;

			// The wallet is stored as a string, so it is parsed, reduced by the stake and written
			// back.
			GlobalGameManager.instance.GetPlayerPersonalDetails().mainWallet =((float.Parse(GlobalGameManager.instance.GetPlayerPersonalDetails().mainWallet) - selected_betamount_).ToString());

			socket_controller_7updown.instance.Place_bet(selected_betamount_.ToString(), type.ToString());

			GameObject gm = GameObject.Instantiate(Coin_prefab, users[0]);
			// The type must be 1 to 3 and selects both the bet-area index and which area total to
			// raise.
			Total_mybet_Text[(type-1)].text =(Convert.ToInt32(Total_mybet_Text[(type - 1)].text) + selected_betamount_).ToString();

			if (type == 3)
			{
				above7_total.text = (Convert.ToInt32(above7_total.text) + selected_betamount_).ToString();
			}
			else if (type == 2)
			{
				Exact7_total.text = (Convert.ToInt32(Exact7_total.text) + selected_betamount_).ToString();
			}
			else if (type == 1)
			{
				Below7_total.text = (Convert.ToInt32(Below7_total.text) + selected_betamount_).ToString();
			}



			StartCoroutine(animateprofile(users[0].GetComponent<Animator>(), users[0].name));
			// The name encodes the stake so ResetData can parse the chip's value later; a stake of
			// 100 gives "7updowncoin@100_b".
			gm.name = "7updowncoin@"+selected_betamount_+ "_b";
			gm.GetComponent<Image>().sprite = getcoinsprite(selected_betamount_);
			yield return new WaitForSeconds(0.1f);
			
			int count=0;
			// The loop just counts the area's children. The area needs at least one child, because
			// Random.Range(0,0) returns 0 and GetChild(0) is then used.
			for(int i=0 ;i < type_bets_transform[type - 1].childCount;i++)
            {
				count++;
            }
			int randomchild = UnityEngine.Random.Range(0, count);


			gm.transform.DOMove(type_bets_transform[(type - 1)].GetChild(randomchild).position, 0.7f).SetEase(Ease.Linear);

			
			yield return new WaitForSeconds(0.7f);

			// The chip is parented to the area only after its 0.7s flight. Until then it stays
			// under the seat and is not found by ResetData's scans.
			gm.transform.parent = type_bets_transform[(type - 1)];
			gm.transform.DOScaleX(1.2f, 0.4f);
			gm.transform.DOScaleY(1.2f, 0.4f);
		}


	}

	public IEnumerator animateprofile(Animator user,string name)
    {
		user.Play(name);
		yield return new WaitForSeconds(0.4f);

		user.Play("profile_chip_work");
		
	    
	}

	/// <summary>
	/// Handles other players' bets only: type must be 1 to 3, and the local user's echoes are
	/// ignored because click_place_bet_ has already shown them. It raises the area total but not
	/// Total_mybet_Text.
	/// </summary>
	public IEnumerator onplacebet(int userid, int betamount, int type)
	{
		if (type<4 && userid!= GlobalGameManager.USER_ID)
		{
			if (type == 3)
			{
				above7_total.text = (Convert.ToInt32(above7_total.text) + betamount).ToString();
			}
			else if (type == 2)
			{
				Exact7_total.text = (Convert.ToInt32(Exact7_total.text) + betamount).ToString();
			}
			else if (type == 1)
			{
				Below7_total.text = (Convert.ToInt32(Below7_total.text) + betamount).ToString();
			}
			SoundManager.instance.PlaychipSound();
			// A bettor not among the opponent seats is shown leaving from users[1] instead.
			if (players_opppent_profile.Exists(x => x.userid == userid.ToString()))

            {
				Debug.LogError("on placebet responce found= ");
				GameObject gm = GameObject.Instantiate(Coin_prefab, players_opppent_profile.Find(x => int.Parse(x.userid) == userid).gameObject.transform);
				gm.name = "7updowncoin";
				int count = 0;
				for (int i = 0; i < type_bets_transform[type - 1].childCount; i++)
				{
					count++;
				}
				int randomchild = UnityEngine.Random.Range(0, count);
				StartCoroutine(animateprofile(players_opppent_profile.Find(x => int.Parse(x.userid) == userid).gameObject.GetComponent<Animator>()
				, players_opppent_profile.Find(x => int.Parse(x.userid) == userid).gameObject.name));

				gm.GetComponent<Image>().sprite = getcoinsprite(betamount);
				yield return new WaitForSeconds(0.1f);

				gm.transform.DOMove(type_bets_transform[(type - 1)].GetChild(randomchild).position, 0.7f).SetEase(Ease.Linear)
					.OnComplete(() =>
					{


					});
				yield return new WaitForSeconds(0.7f);
				gm.transform.parent = type_bets_transform[(type - 1)];
				gm.transform.DOScaleX(1.2f, 0.4f);
				gm.transform.DOScaleY(1.2f, 0.4f);
			}

			else
			{
				GameObject gm = GameObject.Instantiate(Coin_prefab, users[1]/*use for recieved profile object*/);
				gm.name = "7updowncoin";
				StartCoroutine(animateprofile(users[1].gameObject.GetComponent<Animator>()
				, users[1].gameObject.name));

				gm.GetComponent<Image>().sprite = getcoinsprite(betamount);
				yield return new WaitForSeconds(0.1f);
				int count = 0;
				for (int i = 0; i < type_bets_transform[type - 1].childCount; i++)
				{
					count++;
				}
				int randomchild = UnityEngine.Random.Range(0, count);


				gm.transform.DOMove(type_bets_transform[(type - 1)].GetChild(randomchild).position, 0.7f).SetEase(Ease.Linear);


				yield return new WaitForSeconds(0.7f);

				gm.transform.parent = type_bets_transform[(type - 1)];
				gm.transform.DOScaleX(1.2f, 0.4f);
				gm.transform.DOScaleY(1.2f, 0.4f);
			}
		
		}
	}

	/// <summary>
	/// Maps a stake to a chip image by upper bounds. For example, 100 gives index 0, 500 gives
	/// index 1, 5000 gives index 3, and 20000 falls through to index 4.
	/// </summary>
	public Sprite getcoinsprite(int amt)
    {

        if (amt <=100)
        {
			return betsimages[0];
		}
        else if(amt <= 500)
        {
			return betsimages[1];
		}
        else if (amt <= 1000)
        {
			return betsimages[2];
		}
        else if(amt <= 10000)
        {
			return betsimages[3];


		}

		return betsimages[4];


    }



	/// <summary>
	/// Sets the static instance. If more than one manager exists, the last to awake is the one
	/// referenced.
	/// </summary>
	void Awake()
	{
		instance = this;

	}

	public static gamemanager_7updown instance;


	public void OnUserProfileDownloaded(Texture2D userProfileSprite)
	{
	}


	/// <summary>
	/// On a null texture the callback gets null. Otherwise the download is copied into a new RGB24
	/// texture of the same size, named imageName and passed on. The loader is disposed either way.
	/// </summary>
	IEnumerator WaitAndDownloadImage(string imageUrl, string imageName, System.Action<Texture2D> callBackMathod)
	{
		WWW wwwLoader = new WWW(imageUrl);
		{
			yield return wwwLoader;

			if (wwwLoader.texture == null)
			{
				Debug.LogError("Error while downloading opponent profile picture ...");

				if (callBackMathod != null)
				{

					callBackMathod(null);
				}
			}
			else
			{
				Texture2D localTexture = new Texture2D(wwwLoader.texture.width, wwwLoader.texture.height, TextureFormat.RGB24, false);
				wwwLoader.LoadImageIntoTexture(localTexture);
				localTexture.name = imageName;
				if (callBackMathod != null)
				{
					callBackMathod(localTexture);
				}


			}

			wwwLoader.Dispose();
		}
	}
    void OnEnable()
    {
		// Hides the countdown so no bet is accepted until the first timer update shows it.
		PlaceBet_time_txt.gameObject.SetActive(false);

	}
    /// <summary>
    /// With isshow true it shows the remaining seconds, for example "Place Bet : 12s", which opens
    /// betting. With false it plays the stop cue, flashes the stop banner and hides the countdown,
    /// which closes betting.
    /// </summary>
    public void update_place_bet_timmer(int time,bool isshow)
    {
        if (isshow)
        {
			PlaceBet_time_txt.gameObject.SetActive(true);
			PlaceBet_time_txt.text = "Place Bet : " + time + "s";


        }
        else
        {
			SoundManager.instance.Play_stopbetting_TXT_Sound();
			StartCoroutine(start_betting_stop_betting_destroy(stopbetting));
			PlaceBet_time_txt.gameObject.SetActive(false);
		}
    }

	/// <summary>
	/// Waits three seconds before closing the bell, then one more second for that animation before
	/// hiding every die object.
	/// </summary>
	public IEnumerator close_bell()
    {
		yield return new WaitForSeconds(3f);
		openbell_animation.Play("bell_close",0);
		yield return new WaitForSeconds(1f);

		foreach (GameObject dice in Dice_0)
		{
			dice.gameObject.SetActive(false);
		}
		foreach (GameObject dice in Dice_1)
		{
			dice.gameObject.SetActive(false);
		}

	}

	private void Update()
	{
    }
}
