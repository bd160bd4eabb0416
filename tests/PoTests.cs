/*
 * Runs Po's requests end to end against a local gateway server that one fixture starts for the
 * whole "gateway" collection. The fixture points Po's static endpoint, schema and key settings at
 * that server before any test runs, and it stops the server after the last test. Most tests first
 * create a paid transaction with Pay. Pay authorizes an order, fetches the server's payment page
 * and decrypts the relayed result. The tests then use the returned x_trans_id for query, settle,
 * refund, void, token sale or notification calls. The settings are static and shared, so these
 * tests rely on xUnit running the tests of one collection one at a time.
 */
using System.ComponentModel.DataAnnotations;
using System.Xml;
using Gateway;
using Po.Requests.Authorization.Objects;
using Po.Requests.AuthorizationToken;
using Po.Requests.AuthorizationToken.Objects;
using Po.Requests.Itsn.Objects;
using Po.Requests.Query.Objects;
using Po.Requests.Refund.Objects;
using Po.Requests.Settle.Objects;
using Po.Requests.Void.Objects;
using Xunit;
using QueryByDate = Po.Requests.QueryByDate.QueryByDate;

namespace Tests
{
    /// <summary>Starts the gateway stand-in on a free loopback port and points Po's settings at it.</summary>
    public class GatewayFixture : IDisposable
    {
        /// <summary>
        /// There is one server instance for the fixture's lifetime, so every test in the collection
        /// talks to the same server and its stored transactions.
        /// </summary>
        public readonly GatewayServer Server = new GatewayServer();

        public GatewayFixture()
        {
            // Start without a prefix returns the base URL the server listens on. The endpoint and
            // every schema URL are built from that URL, so they follow whatever port was chosen.
            var url = Server.Start();
            // For the name "auth.response" this builds url + "xml_validation/auth.response.xsd",
            // so the schemas are served by the same server.
            string Schema(string name) => url + "xml_validation/" + name + ".xsd";
            // Reads the PEM text from the keys folder under Server.Folder.
            string Key(string name) => File.ReadAllText(Path.Combine(Server.Folder, "keys", name + ".pem"));
            Po.Po.end_point_uri = url;
            Po.Po.schemas_request = Schema("request");
            Po.Po.schemas_authorization_f_message = Schema("auth");
            Po.Po.schemas_authorization_url_response = Schema("auth.url.response");
            Po.Po.schemas_authorization_response = Schema("auth.response");
            Po.Po.schemas_authorization_soap_response = Schema("auth.soap.response");
            Po.Po.schemas_query_f_message = Schema("query");
            Po.Po.schemas_query_response = Schema("query.response");
            Po.Po.schemas_query_by_date_f_message = Schema("query_by_date");
            Po.Po.schemas_query_by_date_response = Schema("query_by_date.response");
            Po.Po.schemas_refund_f_message = Schema("refund");
            Po.Po.schemas_refund_response = Schema("refund.response");
            Po.Po.schemas_settle_f_message = Schema("settle");
            Po.Po.schemas_settle_response = Schema("settle.response");
            Po.Po.schemas_void_f_message = Schema("void");
            Po.Po.schemas_void_response = Schema("void.response");
            Po.Po.schemas_itsn = Schema("itsn");
            Po.Po.schemas_authorization_f_message_token = Schema("token");
            Po.Po.schemas_authorization_response_token = Schema("token.response");
            // The setting named merchant_publicKey receives the gateway's public key file, not the
            // merchant's.
            Po.Po.merchant_publicKey = Key("gateway_public");
            Po.Po.merchant_privateKey = Key("merchant_private");
        }

        /// <summary>
        /// Stops the server once, after the collection's last test.
        /// </summary>
        public void Dispose() => Server.Stop();
    }

    /// <summary>
    /// This name must match the [Collection("gateway")] attribute below, or xUnit will not share
    /// one GatewayFixture.
    /// </summary>
    [CollectionDefinition("gateway")]
    public class GatewayCollection : ICollectionFixture<GatewayFixture> { }

    [Collection("gateway")]
    public class PoTests
    {
        static readonly HttpClient http = new HttpClient();
        readonly GatewayServer server;

        /// <summary>
        /// xUnit injects the collection's single fixture, so server is the same object the settings
        /// point at.
        /// </summary>
        public PoTests(GatewayFixture fixture) => server = fixture.Server;

        /// <summary>
        /// Blocks on the async call so that the tests stay synchronous.
        /// </summary>
        static string Get(string url) => http.GetStringAsync(url).Result;

        /// <summary>
        /// Builds "ORD-" plus the first ten hex digits of a new dashless GUID, such as
        /// "ORD-3f2a9c1b7e", so orders stay distinct on the shared server.
        /// </summary>
        static string NewOrder() => "ORD-" + Guid.NewGuid().ToString("N").Substring(0, 10);

        /// <summary>
        /// Sets the order, the amount and the currency "RON", then sends the request. Callers check
        /// HasError themselves, because a failed request still returns an object.
        /// </summary>
        static po_auth_url_response Authorize(Po.Po po, string order, string amount)
        {
            po.Authorization.f_order_number = order;
            po.Authorization.f_amount = amount;
            po.Authorization.f_currency = "RON";
            return po.Authorization.Request<po_auth_url_response>();
        }

        /// <summary>Authorizes an order, pays it on the stand-in's page and decodes the relay.</summary>
        static po_auth_response Pay(string order, string amount, bool decline = false)
        {
            var po = new Po.Po();
            var url = Authorize(po, order, amount);
            Assert.False(po.Authorization.HasError, po.Authorization.GetError().Error);
            // Appending "?decline=1" makes the payment come back with code "10" instead of "2".
            // The page body goes through SoapResponse, and Response then decrypts the relay and
            // crypt messages it yields.
            var relay = po.Authorization.SoapResponse(Get(url.po_redirect_url + (decline ? "?decline=1" : "")));
            return (po_auth_response)po.Authorization.Response(relay.f_relay_message, relay.f_crypt_message);
        }

        [Fact]
        public void ConfigurationReachesPoAndItsRequests()
        {
            // These values are assigned before Po is constructed. The assertions expect the
            // constructor to replace them with the configured "PO-TEST-MERCHANT" and "POST", so
            // code-set values do not survive construction.
            Po.Po.merchant_f_login = "set in code";
            Po.Po.merchant_relay_response_f_relay_method = "PTOR";
            var po = new Po.Po();
            Assert.Equal("PO-TEST-MERCHANT", Po.Po.merchant_f_login);
            Assert.Equal("POST", Po.Po.merchant_relay_response_f_relay_method);
            Assert.Equal("1", Po.Po.merchant_relay_response_f_post_declined);
            // Each request object is expected to carry the static settings from the moment it is
            // created.
            Assert.Equal("PO-TEST-MERCHANT", po.Authorization.f_login);
            Assert.Equal("PO-TEST-MERCHANT", po.Settle.merchant_f_login);
            Assert.Equal("ivauth0123456789", po.Query.merchant_ivAuth);
            Assert.Equal("ivitsn0123456789", po.Itsn.merchant_ivItsn);
            Assert.Equal(Po.Po.merchant_publicKey, po.Refund.merchant_publicKey);
            Assert.Equal("http://127.0.0.1/merchant/relay", po.Authorization.transaction_relay_response.f_relay_response_url);
            Assert.Equal(Po.Po.schemas_void_f_message, po.Void.ValidationF_MessageSchemaUrl);
        }

        [Fact]
        public void AuthorizationGetsThePaymentPageAndTransaction()
        {
            var po = new Po.Po();
            po.Authorization.customer_info.contact.f_email = "shopper@example.com";
            po.Authorization.customer_info.contact.f_first_name = "Ana";
            // The second item has a null description. The cart totals 60.00 + 2 × 20.00 = 100.00,
            // which matches the authorized amount.
            po.Authorization.f_order_cart.item.Add(new item { prodid = "1", name = "Book", qty = "1", itemprice = "60.00", vat = "0" });
            po.Authorization.f_order_cart.item.Add(new item { prodid = "2", name = "Pen", description = null, qty = "2", itemprice = "20.00", vat = "0" });
            po.Authorization.f_order_cart.shipping.name = "Courier";
            var response = Authorize(po, NewOrder(), "100.00");
            Assert.False(po.Authorization.HasError, po.Authorization.GetError().Error);
            // On success po_error_code is expected to be an empty string, not null.
            Assert.Equal("", response.po_error_code);
            Assert.Equal(server.BaseUrl + "pay/" + response.x_trans_id, response.po_redirect_url);
        }

        [Fact]
        public void RelayResponseDecryptsThePayment()
        {
            var order = NewOrder();
            var paid = Pay(order, "100.00");
            // The tuple compares all four fields in one assertion. "2" is the code a payment that
            // was not declined is expected to give.
            Assert.Equal(("2", order, "100.00", "PO-TEST-MERCHANT"), (paid.x_response_code, paid.f_order_number, paid.f_amount, paid.f_login));
            Assert.NotEqual("", paid.x_trans_id);

            var declined = Pay(NewOrder(), "5.00", decline: true);
            Assert.Equal("10", declined.x_response_code);
        }

        [Fact]
        public void QueryGivesTheTransactionState()
        {
            var order = NewOrder();
            var paid = Pay(order, "42.50");
            var po = new Po.Po();
            po.Query.f_order_number = order;
            po.Query.x_trans_id = paid.x_trans_id;
            // The fresh temporary folder holds only what this query writes, so any file there
            // starting with "query_po_log_" came from this query.
            po.Query.log_path = Directory.CreateTempSubdirectory().FullName;
            var response = po.Query.Request<po_query_response>();
            Assert.False(po.Query.HasError, po.Query.GetError().Error);
            Assert.Contains(Directory.GetFiles(po.Query.log_path), file => Path.GetFileName(file).StartsWith("query_po_log_"));
            Assert.Equal(order, response.order.f_order_number);
            // status_fin1.code is expected to match the "2" that the relay gave for the same
            // payment.
            Assert.Equal((paid.x_trans_id, "42.50", "2"), (response.order.tranzaction.x_trans_id, response.order.tranzaction.f_amount, response.order.tranzaction.status_fin1.code));
            Assert.NotEmpty(response.po_payment_token.token);
            // The filled Query must satisfy its data annotation attributes: first f_login alone,
            // then the whole object.
            Assert.True(Validator.TryValidateProperty(po.Query.f_login, new ValidationContext(po.Query) { MemberName = "f_login" }, null));
            Assert.True(Validator.TryValidateObject(po.Query, new ValidationContext(po.Query), null));
        }

        [Fact]
        public void QueryByDateListsThePaymentsOfThatDate()
        {
            var order = NewOrder();
            Pay(order, "7.00");
            // QueryByDate is built directly rather than through Po. The date is today's local
            // date, written as year-month-day with dashes.
            var query = new QueryByDate { f_login = Po.Po.merchant_f_login, f_date = DateTime.Now.ToString("yyyy-MM-dd") };
            var response = query.Request<Po.Requests.QueryByDate.Objects.po_query_response>();
            Assert.False(query.HasError, query.GetError().Error);
            // Other tests' payments can share the date, so the check only needs one entry with
            // this order and this amount.
            Assert.Contains(response.payments.payment, o => o.f_order_number == order && o.tranzaction.f_amount == "7.00");
        }

        [Fact]
        public void SettleVoidAndRefundChangeThePayment()
        {
            var toSettle = Pay(NewOrder(), "30.00");
            var po = new Po.Po();
            po.Settle.x_trans_id = toSettle.x_trans_id;
            var settled = po.Settle.Request<po_settle_response>();
            Assert.Equal(("2", toSettle.x_trans_id, ""), (settled.x_response_code, settled.x_trans_id, settled.po_error_code));

            // The refund follows the settle on the same transaction. It refunds 10.00 of the
            // 30.00, and the reply echoes the refunded amount.
            po.Refund.x_trans_id = toSettle.x_trans_id;
            po.Refund.f_amount = "10.00";
            var refunded = po.Refund.Request<po_refund_response>();
            Assert.Equal(("2", "10.00"), (refunded.x_response_code, refunded.f_amount));

            // The void uses a separate paid transaction, which leaves the settled one untouched.
            var toVoid = Pay(NewOrder(), "15.00");
            po.Void.x_trans_id = toVoid.x_trans_id;
            var voided = po.Void.Request<po_void_response>();
            Assert.Equal(("2", toVoid.x_trans_id), (voided.x_response_code, voided.x_trans_id));
        }

        [Fact]
        public void SaleByTokenPaysWithTheTokenOfAPayment()
        {
            var order = NewOrder();
            var paid = Pay(order, "12.00");
            var po = new Po.Po();
            po.Query.x_trans_id = paid.x_trans_id;
            // The token comes from querying the paid transaction, not from its relay.
            var token = po.Query.Request<po_query_response>().po_payment_token.token;

            // f_website reuses the merchant login. The sale is a new order sent with the token,
            // without going through the payment page.
            var sale = new AuthorizationToken { f_login = Po.Po.merchant_f_login, f_website = Po.Po.merchant_f_login, f_order_number = NewOrder(), f_order_string = "Token sale", f_amount = "12.00", x_payment_token = token };
            var response = sale.Request<po_auth_by_token_response>();
            Assert.False(sale.HasError, sale.GetError().Error);
            // "25" is the f_action the test expects for a sale by token.
            Assert.Equal(("2", "25"), (response.x_response_code, response.f_action));
            Assert.True(Validator.TryValidateProperty(sale.f_amount, new ValidationContext(sale) { MemberName = "f_amount" }, null));
            Assert.True(Validator.TryValidateProperty(response.f_amount, new ValidationContext(response) { MemberName = "f_amount" }, null));

            var relay = new XmlDocument();
            // For the token transaction, the pay/ page answers with XML holding the relay and
            // crypt messages. They are read by XPath instead of through SoapResponse.
            relay.LoadXml(Get(server.BaseUrl + "pay/" + response.x_trans_id));
            var relayed = (po_auth_by_token_response)sale.Response(relay.SelectSingleNode("//f_relay_message").InnerText, relay.SelectSingleNode("//f_crypt_message").InnerText);
            Assert.Equal(response.x_trans_id, relayed.x_trans_id);

            // The same object with an unknown token gives "10", the code a declined payment also
            // gives.
            sale.x_payment_token = "unknown";
            Assert.Equal("10", sale.Request<po_auth_by_token_response>().x_response_code);
        }

        [Fact]
        public void ItsnIsDecryptedAndAcknowledged()
        {
            var order = NewOrder();
            var paid = Pay(order, "9.99");
            var notification = new XmlDocument();
            // The itsn/ page of a transaction returns the notification XML. Its two messages are
            // decrypted with Response, just as a relay is.
            notification.LoadXml(Get(server.BaseUrl + "itsn/" + paid.x_trans_id));
            var po = new Po.Po();
            var itsn = (po_itsn)po.Itsn.Response(notification.SelectSingleNode("//f_itsn_message").InnerText, notification.SelectSingleNode("//f_crypt_message").InnerText);
            Assert.Equal((paid.x_trans_id, order, "9.99"), (itsn.x_trans_id, itsn.f_order_number, itsn.f_amount));

            // Builds the acknowledgement document from "1" and the transaction id, and stamps
            // merchServerStamp with the current time.
            var acknowledgement = po.Itsn.ItsnResponse("1", itsn.x_trans_id);
            Assert.Equal("po_itsn_response", acknowledgement.DocumentElement.Name);
            Assert.Equal(itsn.x_trans_id, acknowledgement.DocumentElement["x_trans_id"].InnerText);
            var stamp = DateTimeOffset.Parse(acknowledgement.DocumentElement["merchServerStamp"].InnerText);
            Assert.InRange((DateTimeOffset.Now - stamp).TotalMinutes, -1, 1);
        }

        [Fact]
        public void RequestsStampTheCurrentTimeOnA24HourClock()
        {
            var po = new Po.Po();
            // Collects the f_timestamp of every request type, plus the acknowledgement's stamp,
            // each read right after construction.
            var stamps = new[] { po.Authorization.f_timestamp, po.Query.f_timestamp, po.Refund.f_timestamp, po.Settle.f_timestamp, po.Void.f_timestamp,
                po.Itsn.f_timestamp, new QueryByDate().f_timestamp, new AuthorizationToken().f_timestamp, new po_itsn_response().merchServerStamp };
            // A stamp written on a 12-hour clock without AM or PM would fail in the afternoon. For
            // example, 15:00 written as 03:00 parses 720 minutes early, which is outside the range
            // of one minute either way.
            Assert.All(stamps, stamp => Assert.InRange((DateTimeOffset.Now - DateTimeOffset.Parse(stamp)).TotalMinutes, -1, 1));
        }

        [Fact]
        public void PublicHelpersHashStripAndConvert()
        {
            var query = new Po.Po().Query;
            // GetMd5Hash is expected to return 32 lowercase hex digits.
            Assert.Equal("900150983cd24fb0d6963f7d28e17f72", query.GetMd5Hash("abc"));
            // removeCdata drops the CDATA wrapper and keeps the text inside it.
            Assert.Equal("<a>x</a>", query.removeCdata("<a><![CDATA[x]]></a>"));

            var error = new Po.Requests.po_error { Error = "a < b & c" };
            var node = error.ToXml(error, new XmlDocument());
            // ToXml names elements after the class and its properties, and it escapes < and & in
            // the text.
            Assert.Equal("<po_error><Error>a &lt; b &amp; c</Error></po_error>", node.OuterXml);
            var copy = new Po.Requests.po_error();
            // Both FromXml forms are checked: one fills the given instance, and the other returns
            // an object that must be cast.
            copy.FromXml(copy, node);
            Assert.Equal(error.Error, copy.Error);
            Assert.Equal(error.Error, ((Po.Requests.po_error)copy.FromXml(node)).Error);

            // An int property is checked to round-trip through ToXml and FromXml just like a
            // string property.
            var promoted = new po_auth_response { promotionid = 7 };
            var loaded = new po_auth_response();
            loaded.FromXml(loaded, promoted.ToXml(promoted, new XmlDocument()));
            Assert.Equal(7, loaded.promotionid);
        }

        [Fact]
        public void MissingSettingsGiveAnErrorAndAnEmptyResult()
        {
            var po = new Po.Po();
            // The setting is cleared on this Authorization object only. Authorize then still
            // returns a response, with an empty redirect URL and a null transaction id.
            po.Authorization.merchant_f_login = "";
            var response = Authorize(po, NewOrder(), "1.00");
            Assert.True(po.Authorization.HasError);
            Assert.Equal(("", null), (response.po_redirect_url, response.x_trans_id));
            Assert.Contains("merchant_f_login", po.Authorization.GetError().Error);

            po = new Po.Po();
            po.Authorization.merchant_relay_response_f_relay_response_url = "";
            Authorize(po, NewOrder(), "1.00");
            Assert.True(po.Authorization.HasError);
            Assert.Contains("f_relay_response_url", po.Authorization.GetError().Error);

            po = new Po.Po();
            // A key that is not PEM is reported through HasError rather than thrown.
            po.Authorization.merchant_publicKey = "not a key";
            Authorize(po, NewOrder(), "1.00");
            Assert.True(po.Authorization.HasError);
        }

        [Fact]
        public void GatewayRefusalsAndBadRepliesReachTheCaller()
        {
            // The payment is settled first, as in SettleVoidAndRefundChangeThePayment.
            var paid = Pay(NewOrder(), "20.00");
            var po = new Po.Po();
            po.Settle.x_trans_id = paid.x_trans_id;
            po.Settle.Request<po_settle_response>();
            po.Refund.x_trans_id = paid.x_trans_id;
            // The refund asks for one cent more than the 20.00 paid. The gateway refuses it with
            // po_error_code "5" and a reason. The refusal arrives as a normal reply, so HasError
            // stays false.
            po.Refund.f_amount = "20.01";
            var refused = po.Refund.Request<po_refund_response>();
            Assert.False(po.Refund.HasError);
            Assert.Equal("5", refused.po_error_code);
            Assert.NotEmpty(refused.po_error_reason);

            po.Query.x_trans_id = paid.x_trans_id;
            // Asking for XmlNode returns the reply's root element without mapping it to a class.
            Assert.Equal("po_query_response", po.Query.Request<XmlNode>().Name);
            // Validating a query reply against the settle schema forces a failure, which is
            // reported as an error starting with "INVALID XML".
            po.Query.ValidationResponseSchemaUrl = Po.Po.schemas_settle_response;
            po.Query.Request<po_query_response>();
            Assert.True(po.Query.HasError);
            Assert.StartsWith("INVALID XML", po.Query.GetError().Error);

            // Assert.Throws needs the exact type, so Response must throw Exception itself, not a
            // subclass.
            Assert.Throws<Exception>(() => po.Authorization.Response("", "key"));
        }
    }
}
