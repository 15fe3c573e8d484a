/// <summary>
/// Networking option enums covering which rigidbody or transform parts to send, ownership handling,
/// log detail, RPC targets, server type and view synchronization. None of them sets explicit
/// values, so each starts at 0 in declaration order and reordering changes the values.
/// </summary>
public enum OnSerializeRigidBody
{
    OnlyVelocity,
    OnlyAngularVelocity,
    All,
}

public enum OnSerializeTransform
{
    OnlyPosition,
    OnlyRotation,
    OnlyScale,
    PositionAndRotation,
    All,
}

public enum OwnershipOption
{
    Fixed,
    Takeover,
    Request,
}

public enum PhotonLogLevel
{
    ErrorsOnly,
    Informational,
    Full,
}

public enum PhotonTargets
{
    All,
    Others,
    MasterClient,
    AllBuffered,
    OthersBuffered,
    AllViaServer,
    AllBufferedViaServer,
}

public enum ServerConnection
{
    MasterServer,
    GameServer,
    NameServer,
}

public enum ViewSynchronization
{
    Off,
    ReliableDeltaCompressed,
    Unreliable,
    UnreliableOnChange,
}
