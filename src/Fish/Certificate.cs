namespace Fish
{
    /// <summary>
    /// The player's real-name certification state: whether the account is certified and adult, and
    /// when the next check is due.
    /// </summary>
    public class Certificate
    {
        public static Certificate inst = new Certificate();
        /// <summary>Set from the server's certification info: the account uses the newer certification.</summary>
        public static bool certificationNew = false;

        public bool isCertification { get; set; }
        public bool verified;
        public bool is_adult;
        public int last_valid_conclusion;
        /// <summary>Game time, in whole seconds, of the next certification check.</summary>
        public int nextCheckTime;
        /// <summary>Seconds between two certification checks.</summary>
        public int checkInterval;
    }
}
