namespace ForBrothers.Models
{
    public static class AppSettings
    {
        public static string Url { get; set; } = "https://bot-host.example:443/{0}";

        public static string Name { get; set; } = "sample_meeting_bot";

        public static string Key { get; set; } = "YOUR_BOT_TOKEN";
    }
}
