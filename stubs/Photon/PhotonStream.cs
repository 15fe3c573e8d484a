// Stand-in for Photon PUN (PhotonStream): a write stream queues the values sent; a read stream hands them back in the same order.
using System.Collections.Generic;

public class PhotonStream
{
    private readonly Queue<object> _data;

    public PhotonStream(bool write, object[] incomingData)
    {
        isWriting = write;
        _data = incomingData == null ? new Queue<object>() : new Queue<object>(incomingData);
    }

    public bool isWriting { get; private set; }

    public bool isReading
    {
        get { return !isWriting; }
    }

    public void SendNext(object obj)
    {
        _data.Enqueue(obj);
    }

    public object ReceiveNext()
    {
        return _data.Dequeue();
    }
}
