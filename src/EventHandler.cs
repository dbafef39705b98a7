/*
 * Static pause, resume and restart events that any code can subscribe to; each static method
 * raises its event to all subscribers in subscription order.
 */
using UnityEngine;

public class EventHandler : MonoBehaviour
{
	public delegate void GameEventHandler();
	public static event GameEventHandler GamePause;
	public static event GameEventHandler GameResume;
	public static event GameEventHandler GameRestart;
	
	#region For-Resume-Event
		public static void ResumeGame()
		{
			// The null check avoids a NullReferenceException when nobody has subscribed.
			if(GameResume != null)
			{
				GameResume();
			}
		}
	#endregion
	
	#region For-Pause-Event
		public static void PauseGame()
		{
			if(GamePause != null)
			{
				GamePause();
			}
		}
	#endregion
	
	#region For-Restart-Event
		public static void RestartGame()
		{
			if(GameRestart != null)
			{
				GameRestart();
			}
		}
	#endregion
}
