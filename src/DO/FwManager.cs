//Provide operations for firewall configuration.
//http://blog.netspi.com/2008/06/running-net-windows-firewall-programmatically
//using netSH to configure firewall:
//http://msdn.microsoft.com/en-us/library/aa366341(VS.85).aspx

using System;
using NetFwTypeLib;

namespace QuameNo.DO
{
    /// <summary>
    /// Wraps the Windows Firewall COM API. The constructor binds the active legacy profile and the
    /// newer policy object, and the remaining methods read or change firewall settings through
    /// them, mostly through the profile.
    /// </summary>
    class FwManager
    {
        #region Members
         /// <summary>
         /// Firewall manager created from its ProgID; in this class it is used only to reach
         /// LocalPolicy.CurrentProfile.
         /// </summary>
         private INetFwMgr NetFwMgr;
         /// <summary>
         /// Profile that was current when the constructor ran. The state, service, port and
         /// application methods all read or change this one profile.
         /// </summary>
         private INetFwProfile NetFwProfile;
         /// <summary>
         /// Newer policy interface. Only ShowInfo reads it, for the current profile type value.
         /// </summary>
         private INetFwPolicy2 NetFwPolicy2;
         #endregion Members

        #region Constructor - Creating Firewall Object
        //Constructor
        /// <summary>
         /// Create an instance of firewall object.
         /// </summary>
        public FwManager()
        {
            //more info http://msdn.microsoft.com/en-us/library/aa366418(VS.85).aspx (Overview)
            //class type
            Type objectType = Type.GetTypeFromProgID("HNetCfg.FwMgr");

            // Common Language Specification (CLS). Use Activator.CreateInstance to create an instance \n");
            NetFwMgr = (INetFwMgr)Activator.CreateInstance(objectType);
            //http://msdn.microsoft.com/en-us/library/aa364724(VS.85).aspx (INetFwProfile Interface)
            NetFwProfile = NetFwMgr.LocalPolicy.CurrentProfile;

            // Access the INetFwPolicy2 interface of the firewall policy.
            //http://msdn.microsoft.com/en-us/library/aa364403(VS.85).aspx -->(INetFwPolicy2 Interface)
            //HNetCfg.FwPolicy2" is the parameter for GetTypeFromProgID()
            //http://msdn.microsoft.com/en-us/library/aa363854(VS.85).aspx (Programmatically Discovering Firewall & AV Providers)
            Type policyType = Type.GetTypeFromProgID("HNetCfg.FwPolicy2");
            // Both COM objects are created here. If a ProgID is not registered, GetTypeFromProgID
            // yields null and CreateInstance throws, so the exception leaves the constructor and
            // no FwManager is made.
            NetFwPolicy2 = (INetFwPolicy2)Activator.CreateInstance(policyType);
         }
         #endregion Constructor

        #region Show Profile Information
        //Show info on the firewall profile settings
         /// <summary>
         /// Show the available firewall profiles.
         /// </summary>
        public void ShowInfo()
         {

             // Both locals are filled from NetFwProfile further down, once the profile type lines
             // are written.
             INetFwRemoteAdminSettings remoteAdminSettings;
             INetFwIcmpSettings icmpSettings;


             //Determines what to show based on network types see
             //http://msdn.microsoft.com/en-us/library/aa363854(VS.85).aspx
             switch (NetFwProfile.Type)
             {
                 // Legacy profile type; a value outside these four cases prints no type line.
                 case NET_FW_PROFILE_TYPE_.NET_FW_PROFILE_DOMAIN:
                     Console.WriteLine("Network Profile Type1: Domain");
                     break;
                 case NET_FW_PROFILE_TYPE_.NET_FW_PROFILE_STANDARD:
                     Console.WriteLine("Network Profile Type1: Standard");
                     break;
                 case NET_FW_PROFILE_TYPE_.NET_FW_PROFILE_CURRENT:
                     Console.WriteLine("Network Profile Type1: Current");
                     break;
                 case NET_FW_PROFILE_TYPE_.NET_FW_PROFILE_TYPE_MAX:
                     Console.WriteLine("Network Profile Type1: Max");
                     break;
             }

             // CurrentProfileTypes is a bitmask (domain 1, private 2, public 4). When two profiles
             // are active at once, e.g. 1 | 2 = 3, the cast value matches no case and nothing is
             // printed.
             switch ((NET_FW_PROFILE_TYPE2_)NetFwPolicy2.CurrentProfileTypes)
             {
                 case NET_FW_PROFILE_TYPE2_.NET_FW_PROFILE2_DOMAIN:
                     Console.WriteLine("Network Profile Type2: Domain");
                     break;
                 case NET_FW_PROFILE_TYPE2_.NET_FW_PROFILE2_PRIVATE:
                     Console.WriteLine("Network Profile Type2: Private");
                     break;
                 case NET_FW_PROFILE_TYPE2_.NET_FW_PROFILE2_PUBLIC:
                     Console.WriteLine("Network Profile Type2: Public");
                     break;
                 case NET_FW_PROFILE_TYPE2_.NET_FW_PROFILE2_ALL:
                     Console.WriteLine("Network Profile Type2: All");
                     break;
             }
             // These three flags come from the legacy profile, not from NetFwPolicy2.
             Console.WriteLine("Firewall Enabled: " + NetFwProfile.FirewallEnabled);
             Console.WriteLine("Exceptions Not Allowed: " + NetFwProfile.ExceptionsNotAllowed);
             Console.WriteLine("Notifications Disabled: " + NetFwProfile.NotificationsDisabled);

             // Remote administration settings hang off the same profile; their IP version and
             // scope enums are printed by the next two switches.
             remoteAdminSettings = NetFwProfile.RemoteAdminSettings;
             Console.WriteLine("Remote Administration Enabled: " + remoteAdminSettings.Enabled);
             // An IP version value outside the four cases prints no line.
             switch (remoteAdminSettings.IpVersion)
             {
                 case NET_FW_IP_VERSION_.NET_FW_IP_VERSION_V4:
                     Console.WriteLine("Remote Administration IP Version: V4");
                     break;
                 case NET_FW_IP_VERSION_.NET_FW_IP_VERSION_V6:
                     Console.WriteLine("Remote Administration IP Version: V6");
                     break;
                 case NET_FW_IP_VERSION_.NET_FW_IP_VERSION_MAX:
                     Console.WriteLine("Remote Administration IP Version: MAX");
                     break;
                 case NET_FW_IP_VERSION_.NET_FW_IP_VERSION_ANY:
                     Console.WriteLine("Remote Administration IP Version: ANY");
                     break;
             }

             // A scope value outside the four cases prints no line.
             switch (remoteAdminSettings.Scope)
             {
                 case NET_FW_SCOPE_.NET_FW_SCOPE_ALL:
                     Console.WriteLine("Remote Administration Scope: ALL");
                     break;
                 case NET_FW_SCOPE_.NET_FW_SCOPE_CUSTOM:
                     Console.WriteLine("Remote Administration Scope: Custom");
                     break;
                 case NET_FW_SCOPE_.NET_FW_SCOPE_LOCAL_SUBNET:
                     Console.WriteLine("Remote Administration Scope: Local Subnet");
                     break;
                 case NET_FW_SCOPE_.NET_FW_SCOPE_MAX:
                     Console.WriteLine("Remote Administration Scope: MAX");
                     break;
             }



             // The ICMP flags are printed one per line under a heading, each as True or False.
             icmpSettings = NetFwProfile.IcmpSettings;
             Console.WriteLine("ICMP Settings:");
             Console.WriteLine(" AllowOutboundDestinationUnreachable: " + icmpSettings.AllowOutboundDestinationUnreachable);
             Console.WriteLine(" AllowOutboundSourceQuench: " + icmpSettings.AllowOutboundSourceQuench);
             Console.WriteLine(" AllowRedirect: " + icmpSettings.AllowRedirect);
             Console.WriteLine(" AllowInboundEchoRequest: " + icmpSettings.AllowInboundEchoRequest);
             Console.WriteLine(" AllowInboundRouterRequest: " + icmpSettings.AllowInboundRouterRequest);
             Console.WriteLine(" AllowOutboundTimeExceeded: " + icmpSettings.AllowOutboundTimeExceeded);
             Console.WriteLine(" AllowOutboundParameterProblem: " + icmpSettings.AllowOutboundParameterProblem);
             Console.WriteLine(" AllowInboundTimestampRequest: " + icmpSettings.AllowInboundTimestampRequest);
             Console.WriteLine(" AllowInboundMaskRequest: " + icmpSettings.AllowInboundMaskRequest);

             // Open ports, services and authorized applications are each listed with their enabled
             // flag; the port protocol is printed as its enum name.
             foreach (INetFwOpenPort port in NetFwProfile.GloballyOpenPorts)
                 Console.WriteLine("Open port: " + port.Name + ":" + port.Port + ", " + port.Protocol + " " + port.Enabled);
             foreach (INetFwService service in NetFwProfile.Services)
                 Console.WriteLine("Service: " + service.Name + ": " + service.Enabled);
             foreach (INetFwAuthorizedApplication app in NetFwProfile.AuthorizedApplications)
                 Console.WriteLine("AuthorizedApplication: " + app.Name + ": " + app.Enabled);
             Console.WriteLine();
         }
         #endregion Show Profile

        #region FireWall Trigger
        //Change the firewall setting
         /// <summary>
         /// Change the firewall setting.
         /// </summary>
         /// <param name="enable"></param>
        public void FireWallTrigger(bool enable)
         {
             // Setting FirewallEnabled can throw, for example when the process lacks the rights to
             // change the policy.
             try
             {
                 NetFwProfile.FirewallEnabled = enable;
             
             }
             catch (Exception e)
             {
                 // The error is only printed and not rethrown, so the caller gets no sign of
                 // failure.
                 Console.WriteLine(e.Message);
             }
             // Read back after the attempt, so the printed value shows whether the change took
             // effect.
             Console.WriteLine("FireWall Enabled: " + NetFwProfile.FirewallEnabled);
         }

        //Check if FirewallEnabled is set to be true.
         /// <summary>
         /// Check if Firewall is enabled.
         /// </summary>
         /// <returns></returns>
         public bool FireWallState()
         {
             // Read from the profile bound in the constructor on each call.
             return NetFwProfile.FirewallEnabled;
         }
        #endregion FireWall Trigger

        #region Services

       

        /// <summary>
        /// Enables or disables one firewall service of the current profile by name.
        /// </summary>
        public void FireWallService(string name, bool enable)
        {
            try
            {
                foreach (INetFwService service in NetFwProfile.Services)
                {
                    // The match ignores case because both sides are upper-cased, so "file and
                    // printer sharing" finds "File and Printer Sharing". The first match is
                    // changed and the method returns at once. A null name throws here and lands in
                    // the catch.
                    if (service.Name.ToUpper() == name.ToUpper())
                    {
                        service.Enabled = enable;
                        Console.WriteLine("Service: " + service.Name + ": " + service.Enabled);
                        return;
                    }
                }
                // Reached only when no service name matched.
                Console.WriteLine("The service &#39;{0}&#39; does not exist!", name);
            }
            catch (Exception e)
            {
                // COM errors from setting Enabled are printed and swallowed, as in the other
                // methods.
                Console.WriteLine(e.Message);
            }
        }

        #endregion Services

        #region Ports

        // Translate a protocol string to a NET_FW_IP_PROTOCOL constant.
         private NET_FW_IP_PROTOCOL_ GetProtocol(string protocol)
         {
             // Maps "tcp" or "TCP" to TCP and "udp" to UDP. Any other text, such as "icmp" or an
             // empty string, maps to ANY. A null string throws here, which AddPort and RemovePort
             // catch.
             NET_FW_IP_PROTOCOL_ ipProtocol;
             if (protocol.ToUpper() == "TCP")
                 ipProtocol = NET_FW_IP_PROTOCOL_.NET_FW_IP_PROTOCOL_TCP;
             else if (protocol.ToUpper() == "UDP")
                 ipProtocol = NET_FW_IP_PROTOCOL_.NET_FW_IP_PROTOCOL_UDP;
             else
                 ipProtocol = NET_FW_IP_PROTOCOL_.NET_FW_IP_PROTOCOL_ANY;
             return ipProtocol;
         }

         //Add a socket number to the exception list
         public bool AddPort(string portName, int portNumber, string protocol)
         {
             // Returns true only if every step, including the Add, completed without throwing; any
             // exception is printed and false is returned.
             try
             {
                 // Create an instance of firewall open port
                 INetFwOpenPort port = (INetFwOpenPort)Activator.CreateInstance(Type.GetTypeFromProgID("HNetCfg.FwOpenPort"));
                 // A fresh open-port object is created per call and filled in before it is added,
                 // always as enabled.
                 port.Name = portName;
                 port.Port = portNumber;
                 port.Protocol = GetProtocol(protocol);
                 port.Enabled = true;
                
                 // The exception is added to the globally open ports of the profile bound in the
                 // constructor only.
                 NetFwProfile.GloballyOpenPorts.Add(port);
                 return true;
             }
             catch (Exception e)
             {
                 Console.WriteLine(e.Message);
             }
             return false;
         }

         //Remove a socket from the port list
         public bool RemovePort(int portNumber, string protocol)
         {
             try
             {
                 // The port is found by number and protocol, not by name. The protocol goes
                 // through GetProtocol exactly as in AddPort, so a port added with "udp" must be
                 // removed with "udp"; "tcp" would target a different entry.
                 NetFwProfile.GloballyOpenPorts.Remove(portNumber, GetProtocol(protocol));
                 return true;
             }
             catch (Exception e)
             {
                 Console.WriteLine(e.Message);
             }
             return false;
         }
        #endregion Ports

         #region Application
         //Add applicatation
         public bool AddAplication(string discriptionName, string fileName)
         {
             try
             {
                 // New authorized-application object; ProcessImageFileName identifies the program
                 // it lets through.
                 INetFwAuthorizedApplication app = (INetFwAuthorizedApplication)Activator.CreateInstance(Type.GetTypeFromProgID("HNetCfg.FwAuthorizedApplication"));
                 app.Name = discriptionName;
                 app.ProcessImageFileName = fileName;
                 app.Enabled = true;
                 // Adds the program, enabled, to the current profile's list; any failure returns
                 // false after printing the message.
                 NetFwProfile.AuthorizedApplications.Add(app);
                 return true;
             }
             catch (Exception e)
             {
                 Console.WriteLine(e.Message);
             }
             return false;
         }

         //Remove application
         public bool RemoveApplication(string fileName)
         {
             try
             {
                 
                 // The application is looked up by the same image path that was given to
                 // ProcessImageFileName when it was added.
                 NetFwProfile.AuthorizedApplications.Remove(fileName);
                 return true;
             }
             catch (Exception e)
             {
                 Console.WriteLine(e.Message);
             }
             return false;
         }
        #endregion Application

        #region Utility services
         //Instantiate an instance of an COM
         protected object getInstance(string typeName)
         {
             
             // Compares names exactly, with case, and creates the COM class for the matching class
             // ID. Any other name returns null, so callers must check the result.
             if (typeName == "INetFwMgr")
             {
                 
                 Type guidtype = Type.GetTypeFromCLSID(new Guid("{304CE942-6E39-40D8-943A-B913C40C9CD4}"));
                 return Activator.CreateInstance(guidtype);
             }
             else if (typeName == "INetAuthApp")
             {
                
                 Type guidtype = Type.GetTypeFromCLSID(new Guid("{EC9846B3-2762-4A6B-A214-6ACB603462D2}"));
                 return Activator.CreateInstance(guidtype);
             }
             else if (typeName == "INetOpenPort")
             {
                 Type guidtype = Type.GetTypeFromCLSID(new Guid("{0CA545C6-37AD-4A6C-BF92-9F7610067EF5}"));
                 return Activator.CreateInstance(guidtype);
             }
             return null;
         }
         #endregion Utility services
    }
}
