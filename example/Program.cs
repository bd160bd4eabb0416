// A merchant application's part, against the payment gateway stand-in (stubs/Gateway): Po reads
// its settings from App.config through new Po(); the stand-in plays the shopper and the
// notifications the gateway would send.
using System.Xml;
using Po.Requests.Authorization.Objects;
using Po.Requests.AuthorizationToken;
using Po.Requests.AuthorizationToken.Objects;
using Po.Requests.Itsn.Objects;
using Po.Requests.Query.Objects;
using Po.Requests.Refund.Objects;
using Po.Requests.Settle.Objects;
using Po.Requests.Void.Objects;
using QueryByDate = Po.Requests.QueryByDate.QueryByDate;

var http = new HttpClient();
var po = new Po.Po();
// The token schemas have no config element.
Po.Po.schemas_authorization_f_message_token = Po.Po.end_point_uri + "xml_validation/token.xsd";
Po.Po.schemas_authorization_response_token = Po.Po.end_point_uri + "xml_validation/token.response.xsd";

// 1. Authorization of an order with two items and a customer.
var order = "ORD-" + DateTime.Now.ToString("HHmmss");
po.Authorization.f_order_number = order;
po.Authorization.f_amount = "100.00";
po.Authorization.f_currency = "RON";
po.Authorization.customer_info.contact.f_first_name = "Ana";
po.Authorization.customer_info.contact.f_last_name = "Pop";
po.Authorization.customer_info.contact.f_email = "ana@example.com";
po.Authorization.f_order_cart.item.Add(new item { prodid = "1", name = "Book", qty = "1", itemprice = "60.00", vat = "0" });
po.Authorization.f_order_cart.item.Add(new item { prodid = "2", name = "Pen", qty = "2", itemprice = "20.00", vat = "0" });
var authorization = po.Authorization.Request<po_auth_url_response>();
if (po.Authorization.HasError) { Console.WriteLine("authorization failed: " + po.Authorization.GetError().Error); return 1; }
Console.WriteLine("authorization: pay at " + authorization.po_redirect_url);

// 2. The shopper pays at that address; the gateway relays the result to the merchant.
var relay = po.Authorization.SoapResponse(http.GetStringAsync(authorization.po_redirect_url).Result);
var paid = (po_auth_response)po.Authorization.Response(relay.f_relay_message, relay.f_crypt_message);
Console.WriteLine($"relay: order {paid.f_order_number}, {paid.f_amount} {paid.f_currency}, code {paid.x_response_code} {paid.x_response_reason_text}, x_trans_id {paid.x_trans_id}");

// 3. Query.
po.Query.f_order_number = order;
po.Query.x_trans_id = paid.x_trans_id;
var query = po.Query.Request<po_query_response>();
Console.WriteLine($"query: status {query.order.tranzaction.status_fin1.code} at {query.order.tranzaction.status_fin1.timestamp}, token {query.po_payment_token.token}");

// 4. Settle, then a partial refund.
po.Settle.f_order_number = order;
po.Settle.x_trans_id = paid.x_trans_id;
var settle = po.Settle.Request<po_settle_response>();
Console.WriteLine($"settle: code {settle.x_response_code}");
po.Refund.f_order_number = order;
po.Refund.x_trans_id = paid.x_trans_id;
po.Refund.f_amount = "30.00";
var refund = po.Refund.Request<po_refund_response>();
Console.WriteLine($"refund: code {refund.x_response_code}, {refund.f_amount} refunded");

// 5. A second order, paid and voided.
var second = new Po.Po();
second.Authorization.f_order_number = order + "-2";
second.Authorization.f_amount = "15.00";
second.Authorization.f_currency = "RON";
var secondUrl = second.Authorization.Request<po_auth_url_response>().po_redirect_url;
var secondRelay = second.Authorization.SoapResponse(http.GetStringAsync(secondUrl).Result);
var secondPaid = (po_auth_response)second.Authorization.Response(secondRelay.f_relay_message, secondRelay.f_crypt_message);
second.Void.f_order_number = secondPaid.f_order_number;
second.Void.x_trans_id = secondPaid.x_trans_id;
Console.WriteLine($"void of {secondPaid.f_order_number}: code {second.Void.Request<po_void_response>().x_response_code}");

// 6. Query by date.
var byDate = new QueryByDate { f_login = Po.Po.merchant_f_login, f_website = Po.Po.merchant_f_login, f_date = DateTime.Now.ToString("yyyy-MM-dd") };
var payments = byDate.Request<Po.Requests.QueryByDate.Objects.po_query_response>().payments.payment;
Console.WriteLine("query by date: " + string.Join(", ", payments.Select(p => $"{p.f_order_number} {p.tranzaction.f_amount} (status {p.tranzaction.status_fin1.code})")));

// 7. Sale by token, with the token from the query.
var sale = new AuthorizationToken { f_login = Po.Po.merchant_f_login, f_website = Po.Po.merchant_f_login, f_order_number = order + "-3", f_order_string = "Subscription", f_amount = "9.00", x_payment_token = query.po_payment_token.token };
var saleResponse = sale.Request<po_auth_by_token_response>();
Console.WriteLine($"sale by token: code {saleResponse.x_response_code} {saleResponse.x_response_reason_text}, x_trans_id {saleResponse.x_trans_id}");

// 8. The transaction notification of the first order, and the acknowledgement.
var notification = new XmlDocument();
notification.LoadXml(http.GetStringAsync(Po.Po.end_point_uri + "itsn/" + paid.x_trans_id).Result);
var itsn = (po_itsn)po.Itsn.Response(notification.SelectSingleNode("//f_itsn_message").InnerText, notification.SelectSingleNode("//f_crypt_message").InnerText);
Console.WriteLine($"itsn: order {itsn.f_order_number}, {itsn.f_amount} {itsn.f_currency}, x_trans_id {itsn.x_trans_id}");
Console.WriteLine("itsn acknowledgement: " + po.Itsn.ItsnResponse("1", itsn.x_trans_id).OuterXml);

// 9. A harmless mistake: a refund over what is left.
po.Refund.f_amount = "80.00";
var refused = po.Refund.Request<po_refund_response>();
Console.WriteLine($"refund over what is left: error {refused.po_error_code} {refused.po_error_reason}");
return 0;
