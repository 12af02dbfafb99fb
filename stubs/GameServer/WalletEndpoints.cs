// Stand-in for the backend's virtual wallet API: the shop's balance and withdrawable amount, its
// payment methods (PayPal's payout e-mail), withdrawals, the sales-and-withdraw history and the
// shipments of the shop's orders. The sales are the ones the web store reported (Shop.Sales,
// AnalyticsEndpoints); the web store also reports each order's shipment (buyer, delivery service,
// tracking number, delivery status). Replies are shaped as GetBalanceWithdrawResponse,
// GetSalesAndWithdrawHistoryResponse and SalesShipmentResponse read them.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

namespace GameServer
{
    /// <summary>What the server holds of one shop's wallet.</summary>
    public class Wallet
    {
        /// <summary>Payment method id to its saved fields (value, is_active, is_by_default).</summary>
        public Dictionary<string, JsonObject> PaymentMethods = new Dictionary<string, JsonObject>();
        public List<Withdrawal> Withdrawals = new List<Withdrawal>();
        /// <summary>Order id to its shipment as the web store reported it (SalesShipmentResponse.History fields).</summary>
        public Dictionary<string, JsonObject> Shipments = new Dictionary<string, JsonObject>();
    }

    public class Withdrawal
    {
        public decimal Amount;
        public string PayPalEmail;
        /// <summary>An id of the withdrawal_statuses refbook.</summary>
        public string StatusId;
        public DateTime CreatedAt;
    }

    public static class WalletEndpoints
    {
        public const int WithdrawalRefused = 2110;
        public const string PayPalMethodId = "1";
        const string DateFormat = "yyyy-MM-dd'T'HH:mm:ss.fff'Z'";

        public static void Map(WebApplication app, GameState state)
        {
            app.MapGet("/api/v1/wallet/balance", (HttpContext context) =>
            {
                lock (state.Gate)
                {
                    var shop = ShopEndpoints.FindShop(state, Server.CurrentUser(context));
                    if (shop == null)
                    {
                        return Reply.Error(ShopEndpoints.ShopNotFound, "The store was not found");
                    }
                    var methods = new JsonArray();
                    foreach (var method in shop.Wallet.PaymentMethods.Values)
                    {
                        methods.Add(method.DeepClone());
                    }
                    return Reply.Ok(new JsonObject
                    {
                        ["balance"] = BalanceJson(shop),
                        ["payment_methods"] = methods
                    });
                }
            });

            // Body: UpdatePaymentOptionRequest; each method sent replaces the one of its id.
            app.MapPut("/api/v1/wallet/payment-methods", async (HttpContext context) =>
            {
                var body = await Reply.ReadBody(context.Request);
                lock (state.Gate)
                {
                    var shop = ShopEndpoints.FindShop(state, Server.CurrentUser(context));
                    if (shop == null)
                    {
                        return Reply.Error(ShopEndpoints.ShopNotFound, "The store was not found");
                    }
                    foreach (var method in (body["payment_methods"] as JsonArray ?? new JsonArray()).OfType<JsonObject>())
                    {
                        var saved = method.DeepClone().AsObject();
                        saved["shop_id"] = shop.Id.ToString();
                        shop.Wallet.PaymentMethods[Reply.Text(method, "payment_method_id") ?? ""] = saved;
                    }
                    return Reply.Ok(new JsonObject());
                }
            });

            // Body: UpdateInsertTransactioRequest. A withdrawal ("withdrowal") of at least 1 and at
            // most the withdrawable amount is paid to the PayPal e-mail, with the refbook's first
            // withdrawal status.
            app.MapPut("/api/v1/wallet/transactions", async (HttpContext context) =>
            {
                var body = await Reply.ReadBody(context.Request);
                lock (state.Gate)
                {
                    var shop = ShopEndpoints.FindShop(state, Server.CurrentUser(context));
                    if (shop == null)
                    {
                        return Reply.Error(ShopEndpoints.ShopNotFound, "The store was not found");
                    }
                    foreach (var transaction in (body["transactions"] as JsonArray ?? new JsonArray()).OfType<JsonObject>())
                    {
                        if (Reply.Text(transaction, "transaction_type") != "withdrowal")
                        {
                            return Reply.Error(WithdrawalRefused, "Only withdrawals can be sent");
                        }
                        shop.Wallet.PaymentMethods.TryGetValue(PayPalMethodId, out JsonObject payPal);
                        decimal.TryParse(Reply.Text(transaction, "amount"), NumberStyles.Number, CultureInfo.InvariantCulture, out decimal amount);
                        if (payPal == null || amount < 1 || amount > Withdrawable(shop))
                        {
                            return Reply.Error(WithdrawalRefused, "The withdrawal is refused: connect PayPal and ask for 1 to the withdrawable amount");
                        }
                        shop.Wallet.Withdrawals.Add(new Withdrawal
                        {
                            Amount = amount,
                            PayPalEmail = Reply.Text(payPal, "value"),
                            StatusId = (string)state.Data["refbooks"]["withdrawal_statuses"][0]["id"],
                            CreatedAt = DateTime.UtcNow
                        });
                    }
                    return Reply.Ok(new JsonObject());
                }
            });

            // Every sold item is a "sell" row with its order and its payment's state; every withdrawal
            // a "withdrowal" row with its status and the status's comment for the player.
            app.MapGet("/api/v1/wallet/history", (HttpContext context) =>
            {
                lock (state.Gate)
                {
                    var shop = ShopEndpoints.FindShop(state, Server.CurrentUser(context));
                    if (shop == null)
                    {
                        return Reply.Error(ShopEndpoints.ShopNotFound, "The store was not found");
                    }
                    var history = new JsonArray();
                    foreach (var sale in shop.Sales)
                    {
                        string earned = Money(Earned(sale));
                        history.Add(new JsonObject
                        {
                            ["user_id"] = shop.UserId.ToString(), ["shop_id"] = shop.Id.ToString(), ["transaction_type"] = "sell",
                            ["order_id"] = sale.OrderId, ["delivery_status"] = DeliveryStatus(shop, sale.OrderId),
                            ["paypal_trans_status"] = PaymentStatus(shop, sale.OrderId),
                            ["item_name"] = sale.ItemName, ["item_quantity"] = sale.Quantity.ToString(),
                            ["sell_price"] = Money((decimal)sale.SellPrice * sale.Quantity), ["net_price"] = Money((decimal)sale.NetPrice * sale.Quantity),
                            ["margin"] = earned, ["amount"] = earned, ["amount_total"] = earned,
                            ["created_at"] = sale.CreatedAt.ToString(DateFormat, CultureInfo.InvariantCulture)
                        });
                    }
                    var statuses = state.Data["refbooks"]["withdrawal_statuses"].AsArray();
                    foreach (var withdrawal in shop.Wallet.Withdrawals)
                    {
                        var status = statuses.FirstOrDefault(s => (string)s["id"] == withdrawal.StatusId);
                        history.Add(new JsonObject
                        {
                            ["user_id"] = shop.UserId.ToString(), ["shop_id"] = shop.Id.ToString(), ["transaction_type"] = "withdrowal",
                            ["paypal_id_email"] = withdrawal.PayPalEmail, ["item_quantity"] = "1",
                            ["amount"] = Money(withdrawal.Amount), ["amount_total"] = Money(withdrawal.Amount),
                            ["withdrawal_status_id"] = withdrawal.StatusId,
                            ["withdrawal_status_comment_for_user"] = (string)status?["comment_for_user"],
                            ["created_at"] = withdrawal.CreatedAt.ToString(DateFormat, CultureInfo.InvariantCulture)
                        });
                    }
                    return Reply.Ok(new JsonObject { ["history"] = history, ["paginationTotal"] = history.Count.ToString() });
                }
            });

            // The web store reports an order's shipment. Body: order_id of a sale it reported,
            // delivery_status (wc-processing, wc-completed, wc-canceled), sf_delivery_service,
            // sf_tracking_number, tracking_url and the buyer's _billing_first_name, _billing_last_name,
            // _billing_address, _billing_city, _billing_state, _billing_country.
            app.MapPost("/api/v1/shops/{shopId:int}/shipments", async (HttpContext context, int shopId) =>
            {
                var body = await Reply.ReadBody(context.Request);
                lock (state.Gate)
                {
                    var shop = state.Shops.FirstOrDefault(s => s.Id == shopId);
                    if (shop == null)
                    {
                        return Reply.Error(ShopEndpoints.ShopNotFound, "The store was not found");
                    }
                    string orderId = Reply.Text(body, "order_id");
                    var sale = shop.Sales.FirstOrDefault(s => s.OrderId == orderId);
                    if (sale == null)
                    {
                        return Reply.Error(Codes.MissingField, "The order_id of a reported sale is required");
                    }
                    body["user_id"] = shop.UserId.ToString();
                    body["shop_id"] = shop.Id.ToString();
                    body["sf_order_custom_name"] = "#" + orderId;
                    body["created_at"] = sale.CreatedAt.ToString(DateFormat, CultureInfo.InvariantCulture);
                    body["buyer_name"] = Reply.Text(body, "_billing_first_name") + " " + Reply.Text(body, "_billing_last_name");
                    body["buyer_address"] = string.Join(", ", new[] { "_billing_address", "_billing_city", "_billing_state", "_billing_country" }.Select(x => Reply.Text(body, x)));
                    body["status"] = Reply.Text(body, "delivery_status")?.Replace("wc-", "");
                    shop.Wallet.Shipments[orderId] = body;
                    return Reply.Ok(new JsonObject());
                }
            });

            // The shipments of the shop's orders, newest order first.
            app.MapGet("/api/v1/sales/shipments", (HttpContext context) =>
            {
                lock (state.Gate)
                {
                    var shop = ShopEndpoints.FindShop(state, Server.CurrentUser(context));
                    if (shop == null)
                    {
                        return Reply.Error(ShopEndpoints.ShopNotFound, "The store was not found");
                    }
                    var history = new JsonArray();
                    foreach (var shipment in shop.Wallet.Shipments.Values.OrderByDescending(x => (string)x["created_at"]))
                    {
                        history.Add(shipment.DeepClone());
                    }
                    return Reply.Ok(new JsonObject { ["history"] = history });
                }
            });
        }

        /// <summary>The real money of the shop (none without a shop), as the wallet and the player's info give it.</summary>
        public static JsonObject BalanceJson(Shop shop) => new JsonObject
        {
            ["balance"] = shop == null ? 0 : Balance(shop), ["withdrawable_amount"] = shop == null ? 0 : Withdrawable(shop)
        };

        /// <summary>What the sales not canceled earned, less the withdrawals.</summary>
        public static decimal Balance(Shop shop) => Earnings(shop, s => s != "wc-canceled") - Withdrawn(shop);

        /// <summary>What the sales delivered (wc-completed) earned, less the withdrawals.</summary>
        public static decimal Withdrawable(Shop shop) => Earnings(shop, s => s == "wc-completed") - Withdrawn(shop);

        static decimal Earnings(Shop shop, Func<string, bool> counted) =>
            shop.Sales.Where(s => counted(DeliveryStatus(shop, s.OrderId))).Sum(Earned);

        static decimal Withdrawn(Shop shop) => shop.Wallet.Withdrawals.Sum(w => w.Amount);

        /// <summary>The sale's price less its catalog price, for the quantity sold.</summary>
        static decimal Earned(Sale sale) => ((decimal)sale.SellPrice - (decimal)sale.NetPrice) * sale.Quantity;

        /// <summary>The order's delivery status as its shipment tells; wc-processing until it is shipped.</summary>
        static string DeliveryStatus(Shop shop, string orderId) =>
            orderId != null && shop.Wallet.Shipments.TryGetValue(orderId, out JsonObject shipment) ? Reply.Text(shipment, "delivery_status") : "wc-processing";

        /// <summary>The buyer's payment to the shop: held ("application") until the order is delivered, "rejected" when it is canceled.</summary>
        static string PaymentStatus(Shop shop, string orderId) =>
            DeliveryStatus(shop, orderId) switch { "wc-completed" => "completed", "wc-canceled" => "rejected", _ => "application" };

        static string Money(decimal amount) => amount.ToString("0.00", CultureInfo.InvariantCulture);

    }
}
