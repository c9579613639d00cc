/*
 * Turns one exchange record from a JSON node into an Exchange object. Create is the only builder:
 * it reads fixed field names and converts their text into a Guid, an enum, a decimal, an int and a
 * bool.
 */
using SimpleJSON;

namespace MelveLor
{
    public class Exchange
    {
        public Exchange ()
        {
        }
        
        public System.Guid TransactionId { get; set; }
        public ExchangeOptionTypes ExchangeType { get; set; }
        public string ExchangeOptionIdentifier { get; set; }
        public decimal FenroRiaTokenValue { get; set; }
        public int Quantity { get; set; }
        public bool IsFree { get; set; }
        public string Segregation { get; set; }

        public static Exchange Create (JSONObject_GToken json, bool isList = false)
        {
            Exchange exchange = new Exchange ();
            // With isList true, the node passed in is the record itself; otherwise the record is
            // read from its "exchange" key.
            var jsonObj = isList ? json : json ["exchange"];
            // When the record is missing, Create returns an Exchange with all default values
            // rather than null.
            if (jsonObj != null) {
                exchange.TransactionId = new System.Guid (jsonObj.GetField ("transaction_id").str);
                // Falls back to Credit whenever the converter returns null for the given text.
                exchange.ExchangeType = Converter.EnumFromDescription<ExchangeOptionTypes> (jsonObj.GetField("exchange_option_type").str) ?? ExchangeOptionTypes.Credit;
                exchange.ExchangeOptionIdentifier = jsonObj.GetField ("exchange_option_identifier").str;
                exchange.FenroRiaTokenValue = System.Convert.ToDecimal (jsonObj.GetField ("fenroria_token_value").ToString ());
                exchange.Quantity = System.Convert.ToInt32 (jsonObj.GetField ("quantity").ToString ());
                exchange.IsFree = System.Convert.ToBoolean (jsonObj.GetField ("is_free").str);
                // Any exception while reading this field leaves Segregation empty. The fields
                // above have no such guard, so a failure there propagates to the caller.
                try {
                    exchange.Segregation = jsonObj.GetField ("game_segregation_category").str;
                } catch (System.Exception) {
                    exchange.Segregation = string.Empty;
                }
            }
            return exchange;
        }
    }
}
