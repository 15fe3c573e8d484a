// Stand-in for Photon PUN (PhotonView, PhotonMessageInfo, PhotonExtensions): views get a local id; with no server an RPC meant for everyone or for the master client (the local client here) runs locally on the view's GameObject, as in PUN's offline mode, and RPCs for others only are dropped.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public struct PhotonMessageInfo
{
}

public class PhotonView : Photon.MonoBehaviour
{
    private static int _lastViewId;
    private static readonly Dictionary<int, PhotonView> Views = new Dictionary<int, PhotonView>();

    public List<Component> ObservedComponents = new List<Component>();

    public int viewID { get; private set; }

    // Everything is created by the local client.
    public bool isMine
    {
        get { return true; }
    }

    private void Awake()
    {
        viewID = ++_lastViewId;
        Views[viewID] = this;
    }

    private void OnDestroy()
    {
        Views.Remove(viewID);
    }

    public static PhotonView Find(int viewID)
    {
        PhotonView view;
        return Views.TryGetValue(viewID, out view) && view != null ? view : null;
    }

    // PhotonTargets is the project's own copy of PUN's enum (003 Enums.cs), which the stand-ins can't see, so it comes in as
    // a type parameter. The All* targets and the master client (the local client here) run the call; Others* are dropped.
    public void RPC<TPhotonTargets>(string methodName, TPhotonTargets target, params object[] parameters) where TPhotonTargets : struct, System.Enum
    {
        string name = target.ToString();
        if (name.StartsWith("All") || (name == "MasterClient" && PhotonNetwork.isMasterClient))
        {
            ExecuteRpc(methodName, parameters);
        }
    }

    public void RPC(string methodName, PhotonPlayer targetPlayer, params object[] parameters)
    {
        if (targetPlayer == PhotonNetwork.player) ExecuteRpc(methodName, parameters);
    }

    private void ExecuteRpc(string methodName, object[] parameters)
    {
        int receivers = 0;
        foreach (var behaviour in GetComponents<UnityEngine.MonoBehaviour>())
        {
            foreach (var method in behaviour.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (method.Name != methodName || !method.IsDefined(typeof(RPC), true)) continue;
                object[] args = Arguments(method, parameters);
                if (args == null) continue;
                method.Invoke(behaviour, args);
                receivers++;
            }
        }
        if (receivers == 0)
        {
            Debug.LogError("PhotonView with ID " + viewID + " has no method \"" + methodName + "\" marked with the [RPC] property that takes " + parameters.Length + " argument(s).");
        }
    }

    // The call's arguments, plus a PhotonMessageInfo when the method takes one last; null when they don't fit.
    private static object[] Arguments(MethodInfo method, object[] parameters)
    {
        ParameterInfo[] infos = method.GetParameters();
        object[] args = parameters;
        if (infos.Length == parameters.Length + 1 && infos[infos.Length - 1].ParameterType == typeof(PhotonMessageInfo))
        {
            args = new object[infos.Length];
            parameters.CopyTo(args, 0);
            args[infos.Length - 1] = new PhotonMessageInfo();
        }
        if (infos.Length != args.Length) return null;
        for (int i = 0; i < args.Length; i++)
        {
            System.Type type = infos[i].ParameterType;
            if (args[i] == null ? type.IsValueType : !type.IsInstanceOfType(args[i])) return null;
        }
        return args;
    }
}

public static class PhotonExtensions
{
    public static PhotonView GetPhotonView(this GameObject go)
    {
        return go.GetComponent<PhotonView>();
    }
}
