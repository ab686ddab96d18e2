/*
 * Stores and reads string settings in an XML file laid out as a root element, then section
 * elements, then setting elements. Each public method reloads the file into the shared xmlDoc
 * field before it works. Between calls, only the file name and root name are kept. Failures in
 * loading or saving are raised as RegistryOperationsException.
 */
using System;
using System.Xml;
namespace SettingsXML
{
	public class cSettings
	{
		private string sFileName;
		private string sRootName;
		XmlDocument xmlDoc;

        public string FileName { get { return sFileName; } }
        public string Root { get { return sRootName; } set { sRootName = value; } }

		/// <summary>
		/// A null or empty argument keeps the default file name config.xml, and the root name
		/// starts as Settings.
		/// </summary>
		public cSettings(string sSettingsFile)
		{
			xmlDoc = new XmlDocument();
            sRootName = "Settings";
            sFileName = "config.xml";

            if (sSettingsFile != null && !sSettingsFile.Equals(""))
            { sFileName = sSettingsFile;
            }

		}

		public string ReadSetting(string sSection, string sSettingName)
		{
            if (sFileName == null || sFileName == "" ||
                !System.IO.File.Exists(sFileName))
            {
                throw new RegistryOperationsException();
            }
			xmlDoc = new XmlDocument();
			// Clearing the resolver keeps Load from fetching external resources such as DTDs.
			xmlDoc.XmlResolver = null;
            try
            {
                xmlDoc.Load(sFileName);
            }
            catch (Exception)
            {
                throw new RegistryOperationsException();
            }
			XmlNode RequestedNode;

            // The path uses the descendant axis, so with root Settings, section Db and name Host,
            // the path Settings//Db//Host also matches a Host nested deeper, and the first match
            // wins.
            RequestedNode = xmlDoc.SelectSingleNode(sRootName+"//" +sSection+"//"+ sSettingName);

			if (RequestedNode==null)
			{
				// A missing setting and an empty one both give "".
				return "";
			}
			else
			{
				return RequestedNode.InnerText;
			}

		}

		public string[] GetAllChildOfNode(string node)
        { //Devuelve un array de strings en formato nombre de node | valor del node

            try 
            { 
                xmlDoc = new XmlDocument();
                xmlDoc.XmlResolver = null;
                try {
                xmlDoc.Load(sFileName);
                }
                catch (Exception)
                {
                    throw new RegistryOperationsException();
                }
                // node is an XPath expression; if it matches nothing, searchNode is null and the
                // next line throws the NullReferenceException caught below. For example,
                // <Db><Host>x</Host></Db> yields "Host|x".
                XmlNode searchNode = xmlDoc.SelectSingleNode(node);
                 
                XmlNodeList childNodes = searchNode.ChildNodes;
                string[] convertedNodes = new string[childNodes.Count];
                for (int x= 0; x < childNodes.Count; x++)
                    convertedNodes[x] = childNodes[x].Name + "|" + childNodes[x].InnerText;
                return convertedNodes;
            }
            catch (NullReferenceException) //Se devuelve null si no existe el nodo
            {
                return null;
            }
        }
		public void WriteSetting(string sSection, string sSettingName, string sValue, bool skipIfExistSetting)
		{
			try
			{
				xmlDoc = new XmlDocument();
				xmlDoc.XmlResolver = null;

				if (System.IO.File.Exists(sFileName))
				{
					xmlDoc.Load(sFileName);
                    if (skipIfExistSetting)
                    { //Si ya existe una configuración, no se sobreescribe
                        // ReadSetting reloads xmlDoc, so the edits below act on its copy of the
                        // same file. An empty stored value counts as absent and is overwritten.
                        string valor = ReadSetting(sSection, sSettingName);
                        if (!valor.Equals(""))
                            return;
                    }

					XmlNode RootNode;
					RootNode= xmlDoc.SelectSingleNode(sRootName+"//"+sSection);

					if( RootNode==null)
					{
						RootNode = xmlDoc.CreateElement(sSection);
						// If the root element is missing, this throws and the error is raised as
						// RegistryOperationsException.
						xmlDoc.SelectSingleNode(sRootName).AppendChild(RootNode);
					}
			
					int iNodePosition=-1;
					for (int x=0;x<=RootNode.ChildNodes.Count-1;x++)
					{
						if (RootNode.ChildNodes.Item(x).Name==sSettingName)
						{
							iNodePosition=x;
							// Only direct children of the section are searched, and setting x to
							// Count stops the loop at the first match.
							x=RootNode.ChildNodes.Count ;
						}
					}
					if (iNodePosition >-1)
					{
						RootNode.ChildNodes.Item(iNodePosition).InnerText=sValue;
					}
					else
					{
						XmlNode newNode;
						newNode = xmlDoc.CreateElement(sSettingName);
						newNode.InnerText =sValue;
						RootNode.AppendChild(newNode);
					}
					

				}
				else
				{
					xmlDoc = new XmlDocument();

					XmlDeclaration dec;
					XmlElement RootNode;
					XmlElement FirstChilNode;

					// A new file gets a declaration, then the root, the section and the one
					// setting.
					dec = xmlDoc.CreateXmlDeclaration("1.0", "UTF-8", "yes");
					RootNode = xmlDoc.CreateElement(sRootName);
					FirstChilNode = xmlDoc.CreateElement(sSection);

					xmlDoc.AppendChild(dec);
					XmlNode NewElem;
					NewElem = xmlDoc.CreateElement (sSettingName);
					NewElem.InnerText = sValue;
					FirstChilNode.AppendChild(NewElem);
					RootNode.AppendChild (FirstChilNode);
					xmlDoc.AppendChild (RootNode) ;

				}
			
				// This is not reached when the setting already exists and skipping was asked for,
				// since the return above leaves first.
				xmlDoc.Save(sFileName);
			}
			catch (Exception )
			{
				throw new RegistryOperationsException();
			}
		}

	
	}

    public class RegistryOperationsException: Exception {
        public RegistryOperationsException(): base() {}
    };


} //SettingsXML
