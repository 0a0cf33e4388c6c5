/*
 * Checks the app controller across whole restarts of the app, where each Start from the Run base
 * destroys every object, invoke and coroutine of the run before and loads the main menu again. One
 * test covers saving and reloading the user file, and what happens when that file can't be
 * written. Another follows the reminder that LocalNotificationAndroid schedules and cancels around
 * going to the background, coming back, quitting and starting again. The last one switches LC_ALL
 * to compare the English and Spanish texts.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System;
using UnityEngine;
using Xunit;

namespace Zenvitia.Cinquillo.Tests
{
    public class AppControllerTests : Run
    {
        [Fact]
        public void NewPlayerIsSavedAndItsScoreComesBackOnTheNextStart()
        {
            AppController app = Start();
            Assert.True(app.loadData);
            Assert.Equal(0, app.user.score);
            // The new player's file is written during the first start, before any point is added.
            Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, AppController.nameFileUserPersistence)));

            app.user.AddPoint(7);
            app.SaveData();
            // The second Start destroys everything from the first run, so the 7 can only come back
            // from the saved file.
            AppController next = Start();

            Assert.NotSame(app, next);
            Assert.Equal(7, next.user.score);

            // A user file that can't be written: the start gives up instead of hanging.
            string userFile = Path.Combine(Application.persistentDataPath, AppController.nameFileUserPersistence);
            File.Delete(userFile);
            // A directory under the file's name keeps the path present while writing a file to it
            // throws.
            Directory.CreateDirectory(userFile);
            // On a task, the Wait can time out after 30 seconds instead of blocking the whole test
            // process.
            Task<AppController> unsaved = Task.Run(() => Start());
            Assert.True(unsaved.Wait(TimeSpan.FromSeconds(30)));
            Assert.False(unsaved.Result.loadData);
        }

        [Fact]
        public void DailyReminderIsScheduledInTheBackgroundAndOnQuitAndCancelledOnReturnAndNextStart()
        {
            Start();
            PlayerLoop.Pause(true);
            // The code the pause stored in PlayerPrefs is the key of the scheduled reminder.
            int code = PlayerPrefs.GetInt("codeNotification");
            Assert.Equal("Come back for a game of Cinquillo!", LocalNotificationAndroid.scheduled[code]);

            PlayerLoop.Pause(false);
            Assert.False(LocalNotificationAndroid.scheduled.ContainsKey(code));

            Application.Quit();
            int onQuit = PlayerPrefs.GetInt("codeNotification");
            // Each scheduling takes the next code, so quitting after one pause gives the stored
            // code plus one.
            Assert.Equal(code + 1, onQuit);
            Assert.True(LocalNotificationAndroid.scheduled.ContainsKey(onQuit));

            Start();
            Assert.False(LocalNotificationAndroid.scheduled.ContainsKey(onQuit));

            // Quit while in the background: the background's reminder is replaced, not kept as well.
            PlayerLoop.Pause(true);
            int inBackground = PlayerPrefs.GetInt("codeNotification");
            Application.Quit();
            Assert.False(LocalNotificationAndroid.scheduled.ContainsKey(inBackground));
            Assert.True(LocalNotificationAndroid.scheduled.ContainsKey(inBackground + 1));
        }

        [Fact]
        public void TextsFollowTheSystemLanguage()
        {
            Dictionary<string, string> english = Start().translatorController.currentLanguage;
            // Run's constructor set English, and the second Start reads the changed LC_ALL.
            Environment.SetEnvironmentVariable("LC_ALL", "es_ES.UTF-8");
            Dictionary<string, string> spanish = Start().translatorController.currentLanguage;

            Assert.Equal("You have a card to play", english["Tienescartas"]);
            Assert.Equal("Tienes cartas para jugar", spanish["Tienescartas"]);
            // Both languages have the same keys, so any key looked up in one exists in the other.
            Assert.Equal(english.Keys.OrderBy(k => k), spanish.Keys.OrderBy(k => k));
        }
    }
}
