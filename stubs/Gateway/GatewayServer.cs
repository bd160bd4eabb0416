// Stand-in for the payment gateway that Po talks to; the real gateway can't be had here.
// Written from Po's own callers: it serves the XSD schemas Po validates against, answers the
// requests that RequestBase posts, and plays the shopper's payment page and the transaction
// notification that the gateway would send to the merchant. One merchant, transactions in memory.
// Its crypto is its own (the framework's RSA and AES), so that it checks BelleTec's.
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Linq;

namespace Gateway
{
    public class GatewayServer
    {
        // The merchant it serves, and the folder that holds keys/ and xml_validation/.
        public string FLogin = "PO-TEST-MERCHANT";
        public string IvAuth = "ivauth0123456789";
        public string IvItsn = "ivitsn0123456789";
        public string Folder = AppContext.BaseDirectory;
        public string BaseUrl { get; private set; }

        // Status codes (status_fin1): 1 pending, 2 authorized, 3 settled, 4 voided, 5 refunded, 8 declined.
        class Transaction
        {
            public string Id, OrderNumber, Currency, Website, TestRequest, RelayUrl, Token;
            public decimal Amount, Refunded;
            public DateTime Created, StatusTime;
            public int Status = 1;
            public bool ByToken;
        }

        readonly Dictionary<string, Transaction> transactions = new Dictionary<string, Transaction>();
        long lastId = 1000;
        HttpListener listener;
        RSA gatewayKey, merchantKey;

        /// <summary>Starts listening on prefix, or on a free loopback port; returns the base address.</summary>
        public string Start(string prefix = null)
        {
            if (prefix == null)
            {
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                prefix = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
                probe.Stop();
            }
            gatewayKey = LoadKey("gateway_private");
            merchantKey = LoadKey("merchant_public");
            listener = new HttpListener();
            listener.Prefixes.Add(prefix);
            listener.Start();
            BaseUrl = prefix;
            Task.Run(Listen);
            return prefix;
        }

        public void Stop()
        {
            listener.Close();
        }

        RSA LoadKey(string name)
        {
            var rsa = RSA.Create();
            rsa.ImportFromPem(File.ReadAllText(Path.Combine(Folder, "keys", name + ".pem")));
            return rsa;
        }

        async Task Listen()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = await listener.GetContextAsync(); }
                catch (Exception) { return; }
                _ = Task.Run(() => Handle(context));
            }
        }

        void Handle(HttpListenerContext context)
        {
            var request = context.Request;
            var path = request.Url.AbsolutePath.Trim('/').Split('/');
            var status = 200;
            string body;
            try
            {
                lock (transactions)
                {
                    if (request.HttpMethod == "POST")
                        body = Answer(request.Headers["SOAPACTION"], new StreamReader(request.InputStream).ReadToEnd());
                    else if (path.Length == 2 && path[0] == "xml_validation")
                        body = File.ReadAllText(Path.Combine(Folder, "xml_validation", Path.GetFileName(path[1])));
                    else if (path.Length == 2 && path[0] == "pay" && transactions.ContainsKey(path[1]))
                        body = Pay(transactions[path[1]], request.QueryString["decline"] == "1").ToString(SaveOptions.DisableFormatting);
                    else if (path.Length == 2 && path[0] == "itsn" && transactions.ContainsKey(path[1]))
                        body = Itsn(transactions[path[1]]).ToString(SaveOptions.DisableFormatting);
                    else
                        throw new FileNotFoundException("Not found: " + request.Url.AbsolutePath);
                }
            }
            catch (FileNotFoundException e) { status = 404; body = e.Message; }
            catch (Exception e) { status = 400; body = e.Message; }

            var bytes = Encoding.UTF8.GetBytes(body);
            context.Response.StatusCode = status;
            context.Response.ContentType = "text/xml; charset=utf-8";
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        // A po_request: f_login, f_message (AES with ivAuth) and f_crypt_message (the AES key, RSA).
        string Answer(string action, string xml)
        {
            var roots = new Dictionary<string, string>
            {
                ["auth-only"] = "po_auth_url_response", ["query"] = "po_query_response", ["query-by-date"] = "po_query_response",
                ["settle"] = "po_settle_response", ["void"] = "po_void_response", ["refund"] = "po_refund_response",
                ["sale-by-token"] = "po_auth_by_token_response",
            };
            if (action == null || !roots.TryGetValue(action, out var root))
                throw new ArgumentException("Unknown SOAPACTION: " + action);

            XElement message, answer;
            try
            {
                var po_request = XDocument.Parse(xml).Root;
                if ((string)po_request.Element("f_login") != FLogin)
                    return Error(root, "1", "Unknown f_login").ToString(SaveOptions.DisableFormatting);
                var key = Encoding.UTF8.GetString(gatewayKey.Decrypt(Decode((string)po_request.Element("f_crypt_message")), RSAEncryptionPadding.Pkcs1));
                var cipher = Convert.FromBase64String(Encoding.UTF8.GetString(Convert.FromHexString((string)po_request.Element("f_message"))));
                message = XElement.Parse(Encoding.UTF8.GetString(Aes(key).DecryptCbc(cipher, Encoding.UTF8.GetBytes(IvAuth))));
            }
            catch (Exception e)
            {
                return Error(root, "1", "The message can't be decrypted: " + e.Message).ToString(SaveOptions.DisableFormatting);
            }

            switch (action)
            {
                case "auth-only": answer = Authorize(message); break;
                case "query": answer = Query(message); break;
                case "query-by-date": answer = QueryByDate(message); break;
                case "sale-by-token": answer = SaleByToken(message); break;
                default: answer = Change(action, root, message); break;
            }
            return answer.ToString(SaveOptions.DisableFormatting);
        }

        static XElement Error(string root, string code, string reason)
        {
            return new XElement(root, new XElement("po_error_code", code), new XElement("po_error_reason", reason));
        }

        Transaction NewTransaction(XElement message, bool byToken)
        {
            var order = (string)message.Element("f_order_number");
            if (string.IsNullOrEmpty(order) || !decimal.TryParse((string)message.Element("f_amount"), NumberStyles.Number, CultureInfo.InvariantCulture, out var amount) || amount <= 0)
                return null;
            var t = new Transaction
            {
                Id = (++lastId).ToString(), OrderNumber = order, Amount = amount, ByToken = byToken,
                Currency = (string)message.Element("f_currency") ?? "RON", Website = (string)message.Element("f_website") ?? FLogin,
                TestRequest = (string)message.Element("f_test_request") ?? "0",
                RelayUrl = (string)message.Element("transaction_relay_response")?.Element("f_relay_response_url"),
                Created = DateTime.Now, StatusTime = DateTime.Now,
            };
            transactions[t.Id] = t;
            return t;
        }

        XElement Authorize(XElement message)
        {
            var t = NewTransaction(message, false);
            if (t == null) return Error("po_auth_url_response", "2", "f_order_number and a positive f_amount are required");
            return new XElement("po_auth_url_response", new XElement("po_redirect_url", BaseUrl + "pay/" + t.Id), new XElement("x_trans_id", t.Id));
        }

        Transaction Find(XElement message)
        {
            var id = (string)message.Element("x_trans_id");
            var order = (string)message.Element("f_order_number");
            if (id == null || !transactions.TryGetValue(id, out var t) || (!string.IsNullOrEmpty(order) && order != t.OrderNumber)) return null;
            return t;
        }

        XElement Order(Transaction t)
        {
            return new XElement("order", new XElement("f_order_number", t.OrderNumber),
                new XElement("tranzaction",
                    new XElement("x_trans_id", t.Id), new XElement("x_time_stamp", Stamp(t.Created)),
                    new XElement("f_login", FLogin), new XElement("f_website", t.Website),
                    new XElement("f_amount", Money(t.Amount)), new XElement("f_currency", t.Currency),
                    new XElement("status_fin1", new XElement("timestamp", Stamp(t.StatusTime)), new XElement("code", t.Status))));
        }

        XElement Query(XElement message)
        {
            var t = Find(message);
            if (t == null) return Error("po_query_response", "3", "Unknown transaction");
            return new XElement("po_query_response", Order(t),
                t.Token == null ? null : new XElement("po_payment_token", new XElement("token", t.Token)));
        }

        XElement QueryByDate(XElement message)
        {
            if (!DateTime.TryParseExact((string)message.Element("f_date"), "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out var date))
                return Error("po_query_response", "2", "f_date (yyyy-MM-dd) is required");
            return new XElement("po_query_response", new XElement("payments",
                transactions.Values.Where(t => t.Created.Date == date).Select(Order)));
        }

        // settle and void take an authorized transaction; refund a settled one, up to what is left.
        XElement Change(string action, string root, XElement message)
        {
            var t = Find(message);
            if (t == null) return Error(root, "3", "Unknown transaction");
            var wanted = action == "refund" ? 3 : 2;
            if (t.Status != wanted) return Error(root, "4", "Can't " + action + " a transaction in status " + t.Status);

            var answer = new XElement(root, new XElement("x_response_code", "2"), new XElement("x_trans_id", t.Id));
            if (action == "refund")
            {
                if (!decimal.TryParse((string)message.Element("f_amount"), NumberStyles.Number, CultureInfo.InvariantCulture, out var amount) || amount <= 0)
                    return Error(root, "2", "A positive f_amount is required");
                if (amount > t.Amount - t.Refunded)
                    return Error(root, "5", "The refund is over what is left: " + Money(t.Amount - t.Refunded));
                t.Refunded += amount;
                answer.Add(new XElement("f_amount", Money(amount)));
                if (t.Refunded < t.Amount) return answer;
            }
            t.Status = action == "settle" ? 3 : action == "void" ? 4 : 5;
            t.StatusTime = DateTime.Now;
            return answer;
        }

        XElement SaleByToken(XElement message)
        {
            var token = (string)message.Element("x_payment_token");
            if (!transactions.Values.Any(x => x.Token != null && x.Token == token))
                return new XElement("po_auth_by_token_response", new XElement("f_login", FLogin), message.Element("f_order_number"),
                    new XElement("x_response_code", "10"), new XElement("x_response_reason_code", "10"), new XElement("x_response_reason_text", "Declined: unknown token"));
            var t = NewTransaction(message, true);
            if (t == null) return Error("po_auth_by_token_response", "2", "f_order_number and a positive f_amount are required");
            t.Status = 2;
            t.Token = token;
            return Result("po_auth_by_token_response", t);
        }

        // The payment result, as the gateway relays it to the merchant.
        XElement Result(string root, Transaction t)
        {
            var approved = t.Status != 8;
            return new XElement(root,
                new XElement("f_login", FLogin), new XElement("f_website", t.Website), new XElement("f_test_request", t.TestRequest),
                new XElement("f_timestamp", Stamp(t.StatusTime)), new XElement("f_order_number", t.OrderNumber),
                new XElement("f_action", t.ByToken ? "25" : "2"), new XElement("f_amount", Money(t.Amount)), new XElement("f_currency", t.Currency),
                new XElement("x_response_code", approved ? "2" : "10"), new XElement("x_response_reason_code", approved ? "2" : "10"),
                new XElement("x_response_reason_text", approved ? "Authorized" : "Declined"),
                new XElement("x_auth_code", approved ? "A" + t.Id : ""), new XElement("x_action_code", approved ? "00" : "05"),
                new XElement("x_trans_id", t.Id));
        }

        // The shopper on the payment page: the card is authorized (or declined) and the result relayed.
        XElement Pay(Transaction t, bool decline)
        {
            if (t.Status == 1)
            {
                t.Status = decline ? 8 : 2;
                t.StatusTime = DateTime.Now;
                if (!decline) t.Token = Convert.ToHexString(RandomNumberGenerator.GetBytes(16));
            }
            return new XElement("po_relay_response", ForMerchant(Result(t.ByToken ? "po_auth_by_token_response" : "po_auth_response", t), "f_relay_message"));
        }

        XElement Itsn(Transaction t)
        {
            var po_itsn = new XElement("po_itsn",
                new XElement("f_login", FLogin), new XElement("f_website", t.Website), new XElement("f_order_number", t.OrderNumber),
                new XElement("f_amount", Money(t.Amount)), new XElement("f_currency", t.Currency), new XElement("x_trans_id", t.Id));
            return new XElement("itsn", ForMerchant(po_itsn, "f_itsn_message"));
        }

        // A random 32-hex-character AES key, RSA-encrypted for the merchant; the XML AES-encrypted
        // with it and ivItsn, written as hex of the UTF-8 base64 text.
        XElement[] ForMerchant(XElement message, string name)
        {
            var key = Convert.ToHexString(RandomNumberGenerator.GetBytes(16)).ToLowerInvariant();
            var cipher = Aes(key).EncryptCbc(Encoding.UTF8.GetBytes(message.ToString(SaveOptions.DisableFormatting)), Encoding.UTF8.GetBytes(IvItsn));
            return new[]
            {
                new XElement(name, Convert.ToHexString(Encoding.UTF8.GetBytes(Convert.ToBase64String(cipher)))),
                new XElement("f_crypt_message", Convert.ToBase64String(merchantKey.Encrypt(Encoding.UTF8.GetBytes(key), RSAEncryptionPadding.Pkcs1))),
            };
        }

        static Aes Aes(string key)
        {
            var aes = System.Security.Cryptography.Aes.Create();
            aes.Key = Encoding.UTF8.GetBytes(key);
            return aes;
        }

        static byte[] Decode(string text)
        {
            return text.All(Uri.IsHexDigit) ? Convert.FromHexString(text) : Convert.FromBase64String(text);
        }

        static string Money(decimal amount)
        {
            return amount.ToString("0.00", CultureInfo.InvariantCulture);
        }

        static string Stamp(DateTime time)
        {
            return time.ToString("yyyy-MM-ddTHH:mm:sszzz", CultureInfo.InvariantCulture);
        }
    }
}
