/*
 * Declares the progress states of a compression block and the callback signature that receives a
 * recycled connection.
 */
namespace BestHTTP.Decompression.Zlib {
    internal enum BlockState
    {
        NeedMore,
        BlockDone,
        FinishStarted,
        FinishDone
    }
}
namespace BestHTTP {
    internal delegate void HTTPConnectionRecycledDelegate(ConnectionBase conn);
}
