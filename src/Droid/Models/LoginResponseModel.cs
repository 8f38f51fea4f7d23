/*
 * Shape of the token endpoint reply. MainActivity sets UserName and posts the whole object to
 * api/user/username.
 */
namespace ClockInOut.Droid.Models
{
    class LoginResponseModel
    {
        public string access_token { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public bool IsActive { get; set; }
        public bool amsUser { get; set; }
        public bool CheckInOut { get; set; }
        public string UserName { get; set; }
        public string Email { get; set; }
    }
}
