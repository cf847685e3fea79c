namespace DDZ
{
    /// <summary>A seat's state in the fast-run table's reply, as its seats switch on it.</summary>
    public enum OPTYPE
    {
        OP_NULL = 0,
        OP_JOIN = 10,
        OP_READY = 20,
        OP_NORMAL = 30,
        OP_JIABEI = 40,
        OP_CHONGZHI = 50,
    }
}
