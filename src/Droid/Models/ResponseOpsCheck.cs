/*
 * Plain data holder for a status, an operator name and an error message.
 */
namespace ClockInOut.Droid.Models
{
    public class ResponseOpsCheck
    {
        public string Status { get; set; }
        public string OperatorName { get; set; }
        public string ErrorMessage { get; set; }
    }
}
