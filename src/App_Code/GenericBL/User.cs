/*
 * Identifies a signed-in client; its ClientId filters the portfolio queries.
 */
namespace FT.GenericBL
{
    public class User
    {
        public string ClientId { get; set; }
    }
}
