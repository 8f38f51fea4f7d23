/*
 * Credentials from api/user/qr that MainActivity sends for the token request.
 */
namespace ClockInOut.Droid.Models
{
    public class QRLogin
    {
        public string QRtoken { get; set; } 
        public string username { get; set; }
        public string passwordHash { get; set; }
    }
}
