/*
 * Webhook endpoint for incoming bot updates: it ignores updates without message text, otherwise
 * gets the shared client from Bot and runs the first registered command that accepts the text.
 */
using System.Threading.Tasks;
using System.Web.Http;
using System.Web.Http.Results;
using ForBrothers.Models.Commands;
using Telegram.Bot;
using Telegram.Bot.Types;

namespace ForBrothers.Controllers
{
    public class MessageController : ApiController
    {
        [Route("api/message/update")]
        public async Task<OkResult> Update([FromBody]Update update)
        {
            var commands = Models.Bot.Commands;
            var message = update.Message;
            if (message?.Text == null)
            {
                return Ok();
            }
            var client = await Models.Bot.Get();
            
            // Commands are tried in list order, and break means at most one runs per message; Ok
            // is returned even when none match.
            foreach (var command in commands)
            {
                if (command.Contains(message.Text))
                {
                    command.Execute(message, client);                    
                    break;
                }
            }
            
            return Ok();
        }

    }
}
