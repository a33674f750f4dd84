// Stand-in for Microsoft.Web.Administration, IIS's configuration API, which works only on Windows.
// It has only the members that QuameNo.DO.IISConfig calls, and does their work on an
// applicationHost.config XML file with that file's own element and attribute names: the file that
// the environment variable APPHOST_CONFIG names, else applicationHost.config in the working folder.
// A missing file starts as IIS's default install. CommitChanges writes the file; nothing is written
// without it. Adding an entry whose key is already there throws.
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Microsoft.Web.Administration
{
    public enum ProcessorAction { KillW3wp = 1 }

    public enum ManagedPipelineMode { Classic = 1 }

    public enum ProcessModelIdentityType { NetworkService = 2 }

    public class ServerManager
    {
        private readonly string file = Environment.GetEnvironmentVariable("APPHOST_CONFIG") ?? "applicationHost.config";
        private readonly XDocument document;

        public ServerManager()
        {
            document = File.Exists(file) ? XDocument.Load(file) : new XDocument(
                new XElement("configuration",
                    new XElement("system.applicationHost",
                        new XElement("applicationPools", new XElement("add", new XAttribute("name", "DefaultAppPool"))),
                        new XElement("sites",
                            new XElement("site", new XAttribute("name", "Default Web Site"), new XAttribute("id", 1),
                                new XElement("application", new XAttribute("path", "/"),
                                    new XElement("virtualDirectory", new XAttribute("path", "/"),
                                        new XAttribute("physicalPath", @"%SystemDrive%\inetpub\wwwroot"))))))));
        }

        private XElement Host => document.Root.Element("system.applicationHost");

        public ApplicationPoolCollection ApplicationPools => new ApplicationPoolCollection(Host.Element("applicationPools"));

        public SiteCollection Sites => new SiteCollection(Host.Element("sites"));

        public ApplicationDefaults ApplicationDefaults => new ApplicationDefaults(ConfigurationElement.Child(Host.Element("sites"), "applicationDefaults"));

        public Configuration GetApplicationHostConfiguration() => new Configuration(document.Root);

        public void CommitChanges() => document.Save(file);
    }

    public class ConfigurationElement
    {
        internal readonly XElement Xml;

        internal ConfigurationElement(XElement xml)
        {
            Xml = xml;
        }

        /// <summary>
        /// Only a setter here; the library's indexer also reads an attribute's value.
        /// </summary>
        public object this[string attributeName]
        {
            set { Xml.SetAttributeValue(attributeName, value); }
        }

        internal static XElement Child(XElement parent, string name)
        {
            XElement child = parent.Element(name);
            if (child == null)
                parent.Add(child = new XElement(name));
            return child;
        }
    }

    /// <summary>The entries named itemName under one parent element, each told apart by its key attribute.</summary>
    public class ConfigurationElementCollectionBase<T> where T : ConfigurationElement
    {
        private readonly XElement parent;
        private readonly string itemName;
        private readonly string key;
        private readonly Func<XElement, T> wrap;

        internal ConfigurationElementCollectionBase(XElement parent, string itemName, string key, Func<XElement, T> wrap)
        {
            this.parent = parent;
            this.itemName = itemName;
            this.key = key;
            this.wrap = wrap;
        }

        public T this[string keyValue]
        {
            get
            {
                XElement found = parent.Elements(itemName).FirstOrDefault(e => (string)e.Attribute(key) == keyValue);
                return found == null ? null : wrap(found);
            }
        }

        public T Add(T element)
        {
            string keyValue = (string)element.Xml.Attribute(key);
            // The library reports a duplicate key as a COMException; this stub throws
            // InvalidOperationException with a like message, so a catch written for one type
            // misses the other.
            if (this[keyValue] != null)
                throw new InvalidOperationException("Cannot add duplicate collection entry of type '" + itemName + "' with unique key attribute '" + key + "' set to '" + keyValue + "'");
            parent.Add(element.Xml);
            return element;
        }

        internal T AddNew(string keyValue, params object[] content) => Add(wrap(new XElement(itemName, new XAttribute(key, keyValue), content)));
    }

    public class ConfigurationElementCollection : ConfigurationElementCollectionBase<ConfigurationElement>
    {
        // Entries are keyed by path, as isapiCgiRestriction's are.
        internal ConfigurationElementCollection(XElement parent) : base(parent, "add", "path", x => new ConfigurationElement(x)) { }

        public ConfigurationElement CreateElement(string elementTagName) => new ConfigurationElement(new XElement(elementTagName));
    }

    public class Configuration
    {
        private readonly XElement root;

        internal Configuration(XElement root)
        {
            this.root = root;
        }

        /// <summary>
        /// Every segment of the path is accepted and created when missing, so a misspelled section
        /// gives an empty element instead of an error, unlike IIS, which accepts only sections its
        /// schema declares.
        /// </summary>
        public ConfigurationSection GetSection(string sectionPath) =>
            new ConfigurationSection(sectionPath.Split('/').Aggregate(root, ConfigurationElement.Child));
    }

    public class ConfigurationSection : ConfigurationElement
    {
        internal ConfigurationSection(XElement xml) : base(xml) { }

        public ConfigurationElementCollection GetCollection() => new ConfigurationElementCollection(Xml);
    }

    public class SiteCollection : ConfigurationElementCollectionBase<Site>
    {
        internal SiteCollection(XElement sites) : base(sites, "site", "name", x => new Site(x)) { }
    }

    public class Site : ConfigurationElement
    {
        internal Site(XElement xml) : base(xml) { }

        public ApplicationCollection Applications => new ApplicationCollection(Xml);
    }

    public class ApplicationCollection : ConfigurationElementCollectionBase<Application>
    {
        internal ApplicationCollection(XElement site) : base(site, "application", "path", x => new Application(x)) { }

        /// <summary>Adds the application with its root virtual directory "/" on physicalPath.</summary>
        public Application Add(string path, string physicalPath) =>
            AddNew(path, new XElement("virtualDirectory", new XAttribute("path", "/"), new XAttribute("physicalPath", physicalPath)));
    }

    public class Application : ConfigurationElement
    {
        internal Application(XElement xml) : base(xml) { }

        public VirtualDirectoryCollection VirtualDirectories => new VirtualDirectoryCollection(Xml);

        public string ApplicationPoolName
        {
            set { this["applicationPool"] = value; }
        }
    }

    public class ApplicationDefaults : ConfigurationElement
    {
        internal ApplicationDefaults(XElement xml) : base(xml) { }

        public string ApplicationPoolName
        {
            set { this["applicationPool"] = value; }
        }
    }

    public class VirtualDirectoryCollection : ConfigurationElementCollectionBase<ConfigurationElement>
    {
        internal VirtualDirectoryCollection(XElement application) : base(application, "virtualDirectory", "path", x => new ConfigurationElement(x)) { }

        public ConfigurationElement Add(string path, string physicalPath) => AddNew(path, new XAttribute("physicalPath", physicalPath));
    }

    public class ApplicationPoolCollection : ConfigurationElementCollectionBase<ApplicationPool>
    {
        internal ApplicationPoolCollection(XElement pools) : base(pools, "add", "name", x => new ApplicationPool(x)) { }

        public ApplicationPool Add(string name) => AddNew(name);
    }

    public class ApplicationPool : ConfigurationElement
    {
        internal ApplicationPool(XElement xml) : base(xml) { }

        public bool AutoStart
        {
            set { this["autoStart"] = value; }
        }

        public ManagedPipelineMode ManagedPipelineMode
        {
            set { this["managedPipelineMode"] = value; }
        }

        public ApplicationPoolCpu Cpu => new ApplicationPoolCpu(Child(Xml, "cpu"));

        public ApplicationPoolProcessModel ProcessModel => new ApplicationPoolProcessModel(Child(Xml, "processModel"));
    }

    public class ApplicationPoolCpu : ConfigurationElement
    {
        internal ApplicationPoolCpu(XElement xml) : base(xml) { }

        public ProcessorAction Action
        {
            set { this["action"] = value; }
        }
    }

    public class ApplicationPoolProcessModel : ConfigurationElement
    {
        internal ApplicationPoolProcessModel(XElement xml) : base(xml) { }

        public ProcessModelIdentityType IdentityType
        {
            set { this["identityType"] = value; }
        }
    }
}
