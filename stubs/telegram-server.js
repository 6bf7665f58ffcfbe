// Stand-in for Telegram's Bot API server: telegram-test-api on 127.0.0.1:9000, for running and testing the bot here.
// Telegram answers setWebhook with true where the package answers null, so that one route is replaced before it loads.
const route = require('telegram-test-api/lib/routes/bot/setWebhook');
route.setWebhook = (app, server) => app.all('/bot:token/setWebhook', (req, res) => {
  server.setWebhook(req.body.url ? req.body : req.query, req.params.token);
  res.json({ ok: true, result: true });
});
const TelegramServer = require('telegram-test-api');
new TelegramServer({ host: '127.0.0.1', port: 9000 }).start();
