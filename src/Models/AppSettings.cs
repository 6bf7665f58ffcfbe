/*
 * Static bot settings: the webhook URL template, token and API URL come from BOT_URL, BOT_KEY and
 * BOT_API_URL when set, otherwise placeholder defaults; ApiUrl has no default.
 */
using System;

namespace ForBrothers.Models
{
    public static class AppSettings
    {
        /// <summary>
        /// Bot.Get fills the {0} placeholder with the route path.
        /// </summary>
        public static string Url { get; set; } = Environment.GetEnvironmentVariable("BOT_URL") ?? "https://bot-host.example:443/{0}";

        public static string Name { get; set; } = "sample_meeting_bot";

        public static string Key { get; set; } = Environment.GetEnvironmentVariable("BOT_KEY") ?? "YOUR_BOT_TOKEN";

        public static string ApiUrl { get; set; } = Environment.GetEnvironmentVariable("BOT_API_URL");
    }
}
