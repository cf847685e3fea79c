namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter; each id is unique in the one int space all events share.
    /// </summary>
    public static class GameMagicSmilesType
    {
        public const int MAGIC_SMILES = 800001242;
    }
}
