/*
 * Holds a static developer token string, readable and writable anywhere.
 */
namespace BelreLix.AmazonSOAP
{
    public class AmazonToken
    {
        public static string DeveloperToken = "YOUR_AMAZON_DEVELOPER_TOKEN";
    }
}
