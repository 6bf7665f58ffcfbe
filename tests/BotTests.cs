/*
 * Drives the running bot end to end: the tests post user messages through the API on port 9000,
 * read back what the bot sent via getUpdates, and assert an exact reply count in a chat of their
 * own.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Text.Json;
using System.Threading;
using Xunit;

// Talks to the bot as a user would, through ./start: the home page on 127.0.0.1:8080 and the Telegram stand-in's user side.
public class BotTests
{
    static readonly HttpClient http = new HttpClient();

    /// <summary>
    /// Rotation order the announcement is checked against; the index is whole weeks modulo five.
    /// </summary>
    static readonly string[] brothers = { "@member_one Іваненко Петро", "Коваленко Олег", "@member_three Мельник Іван", "Бондаренко Сергій", "@member_five Ткаченко Павло" };

    static HttpResponseMessage Send(string url, object body) =>
        http.PostAsync(url, new StringContent(JsonSerializer.Serialize(body), Encoding.UTF8, "application/json")).Result;

    static JsonElement Post(string path, object body) =>
        JsonDocument.Parse(Send("http://127.0.0.1:9000/" + path, body).Content.ReadAsStringAsync().Result).RootElement;

    static void Say(long chat, string text) =>
        Post("sendMessage", new { botToken = "123456:TEST", from = new { id = 1, is_bot = false, first_name = "Brother" }, chat = new { id = chat, type = "group" }, date = 1, text });

    /// <summary>
    /// Returns the text of every message that getUpdates yields for this chat on this poll.
    /// </summary>
    static IEnumerable<string> Unread(long chat) =>
        Post("getUpdates", new { token = "123456:TEST", chatId = chat }).GetProperty("result").EnumerateArray()
            .Select(update => update.GetProperty("message").GetProperty("text").GetString()).ToList();

    static List<string> Replies(long chat)
    {
        var replies = new List<string>();
        // Polls every 200 ms, for up to about 10 s, until three replies arrive, then waits one
        // more second so any extra reply is also counted.
        for (int i = 0; i < 50 && replies.Count < 3; i++)
        {
            Thread.Sleep(200);
            replies.AddRange(Unread(chat));
        }
        Thread.Sleep(1000);
        replies.AddRange(Unread(chat));
        return replies;
    }

    [Fact]
    public void HomePageAnswers()
    {
        Assert.Equal("It's my telega bot D:", http.GetStringAsync("http://127.0.0.1:8080/").Result);
    }

    [Fact]
    public void RunAnnouncesThisWeeksBrotherInEveryChat()
    {
        // Whole weeks since a fixed start date; for example, 12 weeks gives brothers[2] hosting
        // and brothers[3] next.
        int weeks = (int)((DateTime.Now - new DateTime(2019, 1, 30)).TotalDays / 7);
        // Days to Saturday: Sunday is 0 and Saturday 6, so a Wednesday (3) adds 3 days and a
        // Saturday adds 0.
        var saturday = DateTime.Today.AddDays(6 - (int)DateTime.Today.DayOfWeek).ToString("dd.MM.yyyy");
        var announcement = brothers[weeks % 5] + " буде проводити зустріч на цьому тижні (" + saturday + "). На наступний тиждень готується брат " + brothers[(weeks + 1) % 5];
        foreach (var chat in new[] { 101, 102 })
        {
            Say(chat, "/run@sample_meeting_bot");
            var replies = Replies(chat);
            Assert.Equal(3, replies.Count);
            Assert.Contains("Бот запущений!", replies);
            Assert.Contains(replies, reply => reply.EndsWith("-кількість запущених клієнтів!"));
            Assert.Contains(announcement, replies);
        }
    }

    [Fact]
    public void OtherMessagesGetNoReply()
    {
        var chat = new { id = 103, type = "group" };
        // An edited message and a message without text go straight to the webhook; both must be
        // accepted yet add no reply.
        foreach (var update in new object[] { new { update_id = 1, edited_message = new { message_id = 1, date = 1, chat, text = "/run@sample_meeting_bot" } }, new { update_id = 2, message = new { message_id = 2, date = 1, chat } } })
        {
            Assert.True(Send("http://127.0.0.1:8080/api/message/update", update).IsSuccessStatusCode);
        }
        Say(103, "hello");
        Say(103, "/run");
        Say(103, "/run@sample_meeting_bot");
        // Only the full /run@sample_meeting_bot command answers, with its three replies.
        Assert.Equal(3, Replies(103).Count);
    }
}
