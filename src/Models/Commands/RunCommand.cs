/*
 * Announces a weekly meeting rotation. Each run command starts its own weekly timer for the chat,
 * advances a rotation position once per whole week since a fixed start date, then immediately
 * posts who hosts this week and who prepares next. State lives in static fields shared by all
 * runs, and each run owns one slot in ListIndex.
 */
using System;
using System.Collections.Generic;
using System.Timers;
using Telegram.Bot;
using Telegram.Bot.Types;
using Telegram.Bot.Types.Enums;

namespace ForBrothers.Models.Commands
{
    public class RunCommand : Command
    {
        private static TelegramBotClient _client;
        
        static DateTime dateStart = new DateTime(2019, 1, 30);
        static List<string> brothers = new List<string>() { 
            "@member_one Іваненко Петро", 
            "Коваленко Олег", 
            "@member_three Мельник Іван", 
            "Бондаренко Сергій", 
            "@member_five Ткаченко Павло" };
        static List<int> ListIndex = new List<int>();
        public override string Name => "run";

        public override void Execute(Message message, TelegramBotClient client)
        {
            _client = client;

            var chatId = message.Chat.Id;

            StartWork(chatId);
        }

        private static void StartWork(long chatId)
        {
            _client.SendMessage(chatId, "Бот запущений!");

            ListIndex.Add(0);
            var aTimer = new System.Timers.Timer();
            
            // 604800000 ms = 7 × 24 × 3600 × 1000, so the timer fires once a week.
            aTimer.Interval = 604800000;
            // The new slot is the last element, so listLeng - 1 is this run's index, which the
            // timer handler captures.
            int listLeng = ListIndex.Count;
            aTimer.Elapsed += (sender, e) => MyElapsedMethod(sender, e,chatId,listLeng-1);

            aTimer.AutoReset = true;
            aTimer.Enabled = true;

            _client.SendMessage(chatId, ListIndex.Count + "-кількість запущених клієнтів!");

            var date = dateStart;
            // One step per full week elapsed, wrapping from the last entry back to 0; with five
            // entries, position 4 becomes 0.
            while (date.AddDays(7)<DateTime.Now)
            {
                if (ListIndex[listLeng - 1] >= brothers.Count - 1)
                {
                    ListIndex[listLeng - 1] = 0;
                }
                else
                {
                    ListIndex[listLeng - 1]++;              
                }
                date = date.AddDays(7);
            }

            MyElapsedMethod(null, null, chatId, listLeng-1);

        }

        private static void MyElapsedMethod(Object source, ElapsedEventArgs e, long chatId, int index)
        {
            // With five entries, the increment at the end can leave 5, which is reset to 0 here;
            // position 4 gives a next index of 0.
            if (ListIndex[index] > brothers.Count - 1)
            {
                ListIndex[index] = 0;
            }

            int ListIndexNext = ListIndex[index] + 1 > brothers.Count - 1 ? 0 : ListIndex[index] + 1;

            // DayOfWeek counts Sunday as 0, so adding 6 minus it lands on Saturday of the current
            // week, e.g. Wednesday (3) plus 3 days.
            var lastData = DateTime.Now.AddDays(6 - (int)DateTime.Now.DayOfWeek);
            string day;
            day = lastData.Day.ToString();
            if (lastData.Day < 10)
            { day = "0" + day; }
            string month;
            month = lastData.Month.ToString();
            if (lastData.Month < 10)
            { month = "0" + month; }

            _client.SendMessage(chatId, brothers[ListIndex[index]] + " буде проводити зустріч на цьому тижні (" + day + "." + month + "." + lastData.Year + "). На наступний тиждень готується брат " + brothers[ListIndexNext]);

            ListIndex[index]++;
        }
    }

}
