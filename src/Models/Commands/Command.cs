/*
 * Base for bot commands; Contains accepts text holding both this command's Name and
 * AppSettings.Name as substrings anywhere.
 */
using Telegram.Bot;
using Telegram.Bot.Types;

namespace ForBrothers.Models.Commands
{
    public abstract class Command
    {
        public abstract string Name { get; }

        public abstract void Execute(Message message, TelegramBotClient client);

        public bool Contains(string command)
        {
            return command.Contains(Name) && command.Contains(AppSettings.Name);
        }
    }
}
