// Stand-in for NetFwTypeLib, the Windows Firewall's COM interop types: the interfaces and enums
// with only the members that QuameNo.DO.FwManager uses, enum values as in the Windows SDK.
// Nothing implements them here: Mono has no COM activation, so FwManager only builds.
using System.Collections;

namespace NetFwTypeLib
{
    public enum NET_FW_PROFILE_TYPE_
    {
        NET_FW_PROFILE_DOMAIN = 0,
        NET_FW_PROFILE_STANDARD = 1,
        NET_FW_PROFILE_CURRENT = 2,
        NET_FW_PROFILE_TYPE_MAX = 3
    }

    public enum NET_FW_PROFILE_TYPE2_
    {
        NET_FW_PROFILE2_DOMAIN = 1,
        NET_FW_PROFILE2_PRIVATE = 2,
        NET_FW_PROFILE2_PUBLIC = 4,
        NET_FW_PROFILE2_ALL = 0x7fffffff
    }

    public enum NET_FW_IP_VERSION_
    {
        NET_FW_IP_VERSION_V4 = 0,
        NET_FW_IP_VERSION_V6 = 1,
        NET_FW_IP_VERSION_ANY = 2,
        NET_FW_IP_VERSION_MAX = 3
    }

    public enum NET_FW_SCOPE_
    {
        NET_FW_SCOPE_ALL = 0,
        NET_FW_SCOPE_LOCAL_SUBNET = 1,
        NET_FW_SCOPE_CUSTOM = 2,
        NET_FW_SCOPE_MAX = 3
    }

    public enum NET_FW_IP_PROTOCOL_
    {
        NET_FW_IP_PROTOCOL_TCP = 6,
        NET_FW_IP_PROTOCOL_UDP = 17,
        NET_FW_IP_PROTOCOL_ANY = 256
    }

    /// <summary>
    /// These are plain interfaces without the COM import attributes and interface identifiers of
    /// the real interop types, so a firewall COM object cannot be cast to them here.
    /// </summary>
    public interface INetFwMgr
    {
        INetFwPolicy LocalPolicy { get; }
    }

    public interface INetFwPolicy
    {
        INetFwProfile CurrentProfile { get; }
    }

    public interface INetFwPolicy2
    {
        int CurrentProfileTypes { get; }
    }

    public interface INetFwProfile
    {
        NET_FW_PROFILE_TYPE_ Type { get; }
        bool FirewallEnabled { get; set; }
        bool ExceptionsNotAllowed { get; }
        bool NotificationsDisabled { get; }
        INetFwRemoteAdminSettings RemoteAdminSettings { get; }
        INetFwIcmpSettings IcmpSettings { get; }
        INetFwOpenPorts GloballyOpenPorts { get; }
        INetFwServices Services { get; }
        INetFwAuthorizedApplications AuthorizedApplications { get; }
    }

    public interface INetFwRemoteAdminSettings
    {
        bool Enabled { get; }
        NET_FW_IP_VERSION_ IpVersion { get; }
        NET_FW_SCOPE_ Scope { get; }
    }

    public interface INetFwIcmpSettings
    {
        bool AllowOutboundDestinationUnreachable { get; }
        bool AllowOutboundSourceQuench { get; }
        bool AllowRedirect { get; }
        bool AllowInboundEchoRequest { get; }
        bool AllowInboundRouterRequest { get; }
        bool AllowOutboundTimeExceeded { get; }
        bool AllowOutboundParameterProblem { get; }
        bool AllowInboundTimestampRequest { get; }
        bool AllowInboundMaskRequest { get; }
    }

    public interface INetFwOpenPort
    {
        string Name { get; set; }
        int Port { get; set; }
        NET_FW_IP_PROTOCOL_ Protocol { get; set; }
        bool Enabled { get; set; }
    }

    public interface INetFwOpenPorts : IEnumerable
    {
        void Add(INetFwOpenPort Port);
        void Remove(int portNumber, NET_FW_IP_PROTOCOL_ ipProtocol);
    }

    public interface INetFwService
    {
        string Name { get; }
        bool Enabled { get; set; }
    }

    public interface INetFwServices : IEnumerable
    {
    }

    public interface INetFwAuthorizedApplication
    {
        string Name { get; set; }
        string ProcessImageFileName { set; }
        bool Enabled { get; set; }
    }

    public interface INetFwAuthorizedApplications : IEnumerable
    {
        void Add(INetFwAuthorizedApplication app);
        void Remove(string imageFileName);
    }
}
