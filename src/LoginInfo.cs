namespace EMS
{
    /// <summary>
    /// The email of the signed-in user; the alert listener matches it against alertRecipients.
    /// </summary>
    public static class LoginInfo
    {
        public static string EmailID { get; set; }
    }
}
