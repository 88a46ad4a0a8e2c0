namespace IxlaZo
{
    public enum ThreadState
    {
        Run,
        Ending,
        Dispose,
    }
}
