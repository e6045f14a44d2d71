/*
 * Example menu button that sets the status text and logs a sample achievement-unlocked app event,
 * carrying one description parameter, through the Facebook SDK.
 */
namespace Facebook.Unity.Example
{
    using System.Collections.Generic;
    using UnityEngine;

    internal class AppEvents : MenuBase
    {
        protected override void GetGui()
        {
            if (Button("Log FB App Event"))
            {
                Status = "Logged FB.AppEvent";
                FB.LogAppEvent(
                    "fb_mobile_achievement_unlocked",
                    null,
                    new Dictionary<string, object>()
                    {
                        { "fb_description", "Clicked 'Log AppEvent' button" }
                    });
                // Tells the user where to look for the logged event, using the app's id.
                LogView.AddLog("You may see results showing up at https://www.facebook.com/analytics/" + FB.AppId);
            }
        }
    }
}
