/*
 * JSON-bound pair of a card number prefix and a card name, listed in Certificate.AllowedCards.
 */
using Newtonsoft.Json;

namespace QuariZo.Shared.Models.Configuration.Restrictions
{
    public sealed class Card
    {
        [JsonProperty]
        public string CardNumberPrefix { get; set; }
        [JsonProperty]
        public string CardName { get; set; }
    }
}
