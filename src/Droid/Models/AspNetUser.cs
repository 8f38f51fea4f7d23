/*
 * Mirrors the user JSON returned by api/user/username. MainActivity deserializes it with Json.NET
 * and saves the raw JSON as userData, and LocalData.GetUser rebuilds the object from there.
 * Customer carries the isOBROVIO flag that decides whether a login is remembered across launches.
 */
using System;

namespace ClockInOut.Droid.Models
{
    public class AspNetUser
    {
        public string Id { get; set; }
        public string Email { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public bool IsActive { get; set; }
        public bool amsUser { get; set; }
        public int DuplicateInterval { get; set; }
        public bool CheckInOut { get; set; }
        public bool TakePicture { get; set; }
        public bool manualOperatorEntry { get; set; }
        public bool isPlateRead { get; set; }
        public bool isPlateManualEntry { get; set; }
        public string isPlateCountry { get; set; }
        public string amsVersion { get; set; }
        public string amsToken { get; set; }
        public bool isUserCheckAMS { get; set; }
        public string UserName { get; set; }
        public string customerName { get; set; }
        public string TakeImagesCount { get; set; }
        public string ObrovioLinkedAcc { get; set; }
        public bool isRegScanner { get; set; }
        public bool isVehicleCheck { get; set; }
        /// <summary>
        /// Must be present in that JSON: the login code reads Customer.isOBROVIO without a null
        /// check.
        /// </summary>
        public virtual Customer Customer { get; set; }
    }

    /// <summary>
    /// Customer record nested inside a user.
    /// </summary>
    public class Customer
    {
        /// <summary>
        /// Keeps the construction time in UTC unless the JSON supplies createdAt.
        /// </summary>
        public DateTime createdAt { get; set; } = DateTime.UtcNow;
        public int customerId { get; set; }
        public string name { get; set; }
        public string logoAsset { get; set; }
        public bool deleted { get; set; }
        /// <summary>
        /// When this is true at login, MainActivity sets ObrovioUserData so later launches skip the
        /// login form.
        /// </summary>
        public bool isOBROVIO { get; set; }
        public string MileageLimit { get; set; }
    }
}
