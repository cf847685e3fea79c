namespace DDZ
{
    /// <summary>
    /// A store product's special offer (doubleType); the store cells show 1 as first-purchase double
    /// and 2 as first-purchase double coins.
    /// </summary>
    public enum eStoreProductSpecialType
    {
        None = 0,
    }
}
