namespace ObtadorLibrary
{
    /// <summary>
    /// An invoker kept by RefreshExecutor; static invokers are stored per declaring class.
    /// </summary>
    sealed class CachedInvoker
    {
        public bool IsStatic;
    }
}
