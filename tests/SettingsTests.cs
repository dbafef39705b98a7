/*
 * Opens the settings screen from the main menu and toggles each setting, checking the stored
 * value, the active indicator objects and the setting's effect. OpenSettings starts the game and
 * runs the optional arrange step before the screen opens, so stored values are already in place.
 * It then taps BtnSetting and waits 1.5 s. Settings casts the current screen to SettingHandler, so
 * it is only valid while the settings screen shows.
 */
using System;
using Example;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>The settings screen: controls, sound, notifications, credits.</summary>
	public class SettingsTests
	{
		static SettingHandler Settings { get { return (SettingHandler)Player.Screens.CurrentScreen; } }

		static Player OpenSettings(Action arrange = null)
		{
			Player player = Game.Start();
			if (arrange != null) arrange();
			player.Do("tap BtnSetting", "wait 1.5");
			Assert.Equal("SettingsScreen", Game.Screen);
			return player;
		}

		[Fact]
		public void ControlsToggleInverted()
		{
			if (Game.Isolated(this)) return;
			Player player = OpenSettings();
			// Each tap flips Inverted between 1 and 0 and swaps which of the two indicator objects
			// is active.
			player.Tap("BtnControle");
			Assert.Equal(1, DataHadler.Inverted);
			Assert.True(Settings._inverted.activeSelf);
			Assert.False(Settings._normal.activeSelf);
			player.Tap("BtnControle");
			Assert.Equal(0, DataHadler.Inverted);
			Assert.True(Settings._normal.activeSelf);
			// Inverted again, a touch on the left pad of the next run steers as the right one does.
			player.Do("tap BtnControle", "tap BtnBack", "wait 1.5");
			EndOfRun.PlayPastIntro(player);
			player.Do("hold left 0.2");
			Assert.True(InputHandler.GetInput > 0.5f, "input " + InputHandler.GetInput);
		}

		[Fact]
		public void SoundTogglesMuteAndTheListenerVolume()
		{
			if (Game.Isolated(this)) return;
			Player player = OpenSettings();
			player.Tap("BtnSound");
			Assert.Equal(1, DataHadler.MuteSound);
			// Mute sets the listener volume to 0; unmute sets it back to 1.
			Assert.Equal(0f, AudioListener.volume);
			Assert.True(Settings._mute.activeSelf);
			player.Tap("BtnSound");
			Assert.Equal(0, DataHadler.MuteSound);
			Assert.Equal(1f, AudioListener.volume);
			Assert.True(Settings._unmute.activeSelf);
		}

		[Fact]
		public void NotificationsOffCancelsAndOnSchedulesTheDailyBonusReminder()
		{
			if (Game.Isolated(this)) return;
			// The last bonus was taken an hour ago.
			Player player = OpenSettings(() => PlayerPrefs.SetString("StartTime", string.Empty + DateTime.Now.AddHours(-1)));
			player.Tap("BtnNotification");
			Assert.Equal("OFF", Game.Text("NotificationText"));
			// Off leaves nothing pending.
			Assert.Empty(LocalNotifications.Pending);
			player.Tap("BtnNotification");
			Assert.Equal("ON", Game.Text("NotificationText"));
			LocalNotifications.Scheduled reminder = Assert.Single(LocalNotifications.Pending);
			Assert.Contains("daily Bonus is ready", reminder.Message);
			// On schedules one reminder due 24 hours after the bonus taken an hour ago, about 23
			// hours from now. The 22.9 to 23.01 window allows for the time the test takes.
			Assert.InRange((reminder.Due - DateTime.Now).TotalHours, 22.9, 23.01);
		}

		[Fact]
		public void CreditsOpenAndTapGoesBackToSettings()
		{
			if (Game.Isolated(this)) return;
			Player player = OpenSettings();
			player.Do("tap BtnCredit", "wait 1.5");
			Assert.Equal("CreditScreen", Game.Screen);
			player.Do("tap BtnTap", "wait 1.5");
			Assert.Equal("SettingsScreen", Game.Screen);
			// Visiting the credits sets the mission flag to the string "true".
			Assert.Equal("true", MissionData.CreditVisit);
		}
	}
}
