/*
 * Holds the game's shared state as statics. Per-run counters and flags live in memory, while best
 * score, coin total, power-up counts and settings are read and written through PlayerPrefs on
 * every access. OnGameRestart returns the per-run values to their starting state and also resets
 * GUI power-ups and mission values. SendToGA and SendToGAScreen forward analytics events through
 * ExternalInterfaceHandler.
 */
using UnityEngine;
using System;

public class DataHadler
{	
	public static bool isCashplay = false; // for new user.
	public static TimeSpan Delay = new TimeSpan(24,00,00);// default 24 hours delay.
	/// <summary>
	/// Coin and fuel pickups only spawn particles, sound and trails when this is 4 or more. It is
	/// not assigned in this class.
	/// </summary>
	public static int MachineProcessorCount;
	
	public static bool GamePause = false;
	public static bool AnimationSettled = true;
	public static bool GameOver = true;
	public static bool FuelOverPopUp = false;
	
	#region Bonus Multiplier
	public static int CoinDoublerMul=1;// 1= not active, 2 = active at that time
	public static int StuntBonusDoubler=1;// 1= not active, 2 = active at that time 
	#endregion
	
	#region For Freecoins
		public static string strMission1;
		public static string strMission2;
		public static string strMission3;
	#endregion
	
	#region For Environment
	
	public static Environment selectedEnvironment;
	/// <summary>
	/// Stored as an int under "Environment". With no saved key, PlayerPrefs returns 0, so the
	/// getter yields the enum's zero value. It is separate from selectedEnvironment.
	/// </summary>
	public static Environment Environment
	{
		get
		{
			return (Environment)(PlayerPrefs.GetInt("Environment"));
		}
		set
		{
			PlayerPrefs.SetInt("Environment",(int)value);
		}
	}
	#endregion

	#region Revived region
	public static int FuelRefillCount=0;
	#endregion
	
	#region for GameOver
	/// <summary>
	/// Set back to 200 by OnGameRestart, so changes made during a run do not carry into the next
	/// one.
	/// </summary>
	public static int FuelRefillAmount=200;
	#endregion
	
	#region For Game Over.
	
	/// <summary>
	/// All game over condition variables : Reset it an 
	/// Restart is pressed.
	/// </summary>
	#region Game Over
		// Flag For fuelOver
		public static bool FuelOver;
		
		// Flag For Truck Damaged
		public static bool TruckDamaged;
				
		// Flag for boost activation
		public static bool StartBoost;
		
		// flag for fuel Drainnig
		public static bool StartFuelDraining ;

		// For Landing Bonus.
		public static int PerfectLandingCount=0;
		public static int landingBonusAmount=0;
		
		public static int OneGameFlipCount=0;// for back flip/front flip bonus
		public static int TotalRotaion=0;// for vertical somersault / vertical somersault with twist Bonus
		public static int OneGameCoinCollected=0; // for Collect Coin Bonus

		// To keep track fuel remaining on Truck, used it for boost activation
		public static float RemainingFuel=1f;// For Fuel.
		public static float RemainingBoost;
	
		//for repair the truck while collecting coins and used recover by fuel
		public static float TruckHealth=1f;
		public static int ReviveCount=0;// For revive.
		public static int BonusAmount=0;
		
		#region for RateIt
			public static int GameOverCount
			{
				get
				{
					return PlayerPrefs.GetInt("RateItGameOver");
				}
				set
				{
					PlayerPrefs.SetInt("RateItGameOver",value);
				}
			}
		#endregion
		/// <summary>
		/// Reset all game over condition variables.
		/// </summary>
		public static void OnGameRestart()
		{
			PerfectLandingCount=0;
			landingBonusAmount=0;
			OneGameFlipCount=0;
			TotalRotaion=0;
			OneGameCoinCollected=0; 
			ReviveCount=0;
			CoinDoublerMul=1;
			StuntBonusDoubler=1;
			BonusAmount=0;
			FuelRefillAmount=200;
			FuelRefillCount=0;
			GameSceneGUIHandler.ResetPowerUpStatus();
			GameOver=true;
			GamePause=false;
			StartFuelDraining = false ;
			StartBoost = false;
			TruckDamaged = false;
			FuelOver = false;
			//Missions for FreeCoins
 			MissionData.ResetMissionValues();
		}
		
	#endregion
	#endregion
	
	#region For-Score
		public static int BestScore
		{
			get
			{
				return PlayerPrefs.GetInt("BestScore");
			}
			set
			{
				PlayerPrefs.SetInt("BestScore",value);
			}
		}
	#endregion
	
	#region For-Shop
		/// <summary>
		/// Every persistent property here reads and writes PlayerPrefs on each get and set, so x +=
		/// n costs one read and one write, and a missing int or float key reads as 0.
		/// </summary>
		public static int TotalCoinCollected
		{
			get
			{
				return PlayerPrefs.GetInt("CoinCollected");
			}
			set
			{
				PlayerPrefs.SetInt("CoinCollected",value);
			}
		}
	#endregion
	
	#region For-Power-ups-In-Shop
		public static int BoostCount
		{
		    get
			{
				return PlayerPrefs.GetInt("BoostCount");
			}
			set
			{
				PlayerPrefs.SetInt("BoostCount",value);
			}
		}
		 
		public static int MagnetCOunt
		{
		    get
			{
				return PlayerPrefs.GetInt("MagnetCOunt");
			}
			set
			{
				PlayerPrefs.SetInt("MagnetCOunt",value);
			}
		}
		
		public static int CoinDoubler
		{
		    get
			{
				return PlayerPrefs.GetInt("CoinDoubler");
			}
			set
			{
				PlayerPrefs.SetInt("CoinDoubler",value);
			}
		}
	
	#endregion
	
	#region For-EnableDailyBonus
		/// <summary>
		/// Persists a string rather than a number; nothing in this class interprets it.
		/// </summary>
		public static string EnableDailyBonus
		{
			get
			{
				return PlayerPrefs.GetString("EnableDailyBonus");
			}
			set
			{
				PlayerPrefs.SetString("EnableDailyBonus",value);
			}
		}
	#endregion
	
	/// <summary>
	/// Kept in memory only, so it returns to the enum default when the app restarts. ShopHandler
	/// reads it to choose where back navigation goes.
	/// </summary>
	private static PrevScreen meLastSelectedScreen;
	/// <summary>
	/// This is the property for setting and getting Last selected Screen For Boost Handling
	/// </summary>
	public static PrevScreen LastSelectedScreen
	{
		get
		{
			return meLastSelectedScreen;
		}
		set
		{
			meLastSelectedScreen = value;
		}
	}
	
	#region For-Screen-Cause-Of-Death
	
		private static DieCause meCause;
		public static DieCause DeathCause
		{
			get
			{
				return meCause;
			}
			set
			{
				meCause = value;
			}
		}
	#endregion
	
	#region For-BestDistance
		public static float BestDistance
		{
			get
			{
				return PlayerPrefs.GetFloat("BestDistance");
			}
			set
			{
				PlayerPrefs.SetFloat("BestDistance",value);
			}
		}
	#endregion
	
	#region For-VolumeAdjust
		public static int MuteSound
		{
			get
			{
				return PlayerPrefs.GetInt("MuteSound");
			}
			set
			{
				PlayerPrefs.SetInt("MuteSound",value);
			}
		}
	#endregion 	
	
	#region For-Handling-Mission-stuff
		public static int MisssionBonusCount
		{
		    get
			{
				return PlayerPrefs.GetInt("MisssionBonusCount");
			}
			set
			{
				PlayerPrefs.SetInt("MisssionBonusCount",value);
			}
		}
		 
		public static int Running_Mission1
		{
		    get
			{
				return PlayerPrefs.GetInt("Running_Mission1");
			}
			set
			{
				PlayerPrefs.SetInt("Running_Mission1",value);
			}
		}
		
		public static int Running_Mission2
		{
		    get
			{
				return PlayerPrefs.GetInt("Running_Mission2");
			}
			set
			{
				PlayerPrefs.SetInt("Running_Mission2",value);
			}
		}
		
		public static int Running_Mission3
		{
		    get
			{
				return PlayerPrefs.GetInt("Running_Mission3");
			}
			set
			{
				PlayerPrefs.SetInt("Running_Mission3",value);
			}
		}
	
	#endregion
	
	#region For-Inverted-Setting
		public static int Inverted
		{
		    get
			{
				return PlayerPrefs.GetInt("Inverted");
			}
			set
			{
				PlayerPrefs.SetInt("Inverted",value);
			}
		}
	#endregion
	
	#region Google Analytics Event Track 
	/// <summary>
	/// Joins the four parts with underscores and sends the result with no callback. For example,
	/// ("BuyCoins","GetCoins","0.99$","5000") becomes "BuyCoins_GetCoins_0.99$_5000".
	/// </summary>
	public static void SendToGA(string pCatogry,string pAction,string pLable,string pValue)
	{
		string pstrEvent = pCatogry+"_"+pAction+"_"+pLable+"_"+pValue;
		ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent,pstrEvent,null);
	}
	
	
	public static void SendToGAScreen(string pstrScreenName)
	{
		ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsScreen,pstrScreenName,null);
	}
	#endregion
}
