/*
 * Holds one lazily created bot client and the command list. The first Get call registers the
 * commands, builds the client from AppSettings and points the webhook at the update endpoint, and
 * later calls return the same client.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using ForBrothers.Models.Commands;
using Telegram.Bot;

namespace ForBrothers.Models
{
    public static class Bot
    {
        private static TelegramBotClient client;

        private static List<Command> commandsList;

        public static IReadOnlyList<Command> Commands => commandsList.AsReadOnly();

        public static async Task<TelegramBotClient> Get()
        {
            if (client != null)
            {
                return client;
            }

            commandsList = new List<Command>();
            commandsList.Add(new RunCommand());

            client = new TelegramBotClient(new TelegramBotClientOptions(AppSettings.Key, AppSettings.ApiUrl));
            // The route path fills the {0} placeholder of the URL template, matching the route on
            // MessageController.
            string hook = string.Format(AppSettings.Url, "api/message/update");
            await client.SetWebhook(hook);

            return client;
        }
       

}
}
