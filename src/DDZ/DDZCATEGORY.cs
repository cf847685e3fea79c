namespace DDZ
{
    public enum DDZCATEGORY
    {
        INFO = 1,// category
        NETWORK = 2,
        SCENE = 3,
        /// <summary>
        /// ERROR is 1 &lt;&lt; 10, which is 1024, well clear of 1 to 3.
        /// </summary>
        ERROR = 1 << 10,
    }
}
