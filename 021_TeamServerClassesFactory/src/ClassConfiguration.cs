/*
 * Reads and edits an XML file of class registrations whose path is given by
 * TSCommon.ClassesConfigurationFile. Load parses the file and keeps both the document and its
 * first classes element. It can also fill the Classes collection from the class elements under
 * that node. AddClass, RemoveClass and UpdateClass change only the in-memory document, and Save
 * writes it back to the file it was loaded from. Load must run before any editing or saving
 * method, because they rely on the fields it sets. Edits do not change the Classes collection.
 */
using System;
using System.Configuration;
using System.IO;
using System.Xml;
using TeamServer.Configuration;
using TeamServer.Interfaces;

namespace TeamServer.Classes.Factory
{
	public class ClassConfiguration
	{
		#region Fields
		private ClassCollection classes;

		private ConfigXmlDocument xmlConfig;
		private XmlNode xmlClassConfiguration;
		#endregion

		#region Properties
		public ClassCollection Classes { get { return classes; } }

		/// <summary>
		/// Every read builds a new instance and calls Load(true), so each access reads the file
		/// again and returns a new collection.
		/// </summary>
		public static ClassCollection RegisteredClasses
		{
			get
			{
				ClassConfiguration classConfig = new ClassConfiguration();
				classConfig.Load(true);
				ClassCollection classCollection = classConfig.Classes;
				classConfig = null;
				return classCollection;
			}
		}
		#endregion

		public ClassConfiguration()
		{
			classes = new ClassCollection();
		}

		#region Public methods
		public void Load()
		{
			Load(false);
		}

		public void Load(bool configClasses)
		{
			// A missing file throws before any field is touched, so a document loaded earlier
			// stays in place.
			if (!File.Exists(TSCommon.ClassesConfigurationFile))
			{
				throw new FileNotFoundException("Error configuring classes.");
			}
			xmlConfig = new ConfigXmlDocument();
			// With no resolver set, external resources referenced by the XML are not fetched
			// during loading.
			xmlConfig.XmlResolver = null;
			xmlConfig.Load(TSCommon.ClassesConfigurationFile);
			// This stays null when the file has no classes element, and GetClasses then adds
			// nothing.
			xmlClassConfiguration = xmlConfig.DocumentElement.SelectSingleNode("descendant::classes");
			if (configClasses)
			{
				GetClasses();
			}
		}

		public void Save()
		{
			xmlConfig.Save(xmlConfig.Filename);
		}

		private void GetClasses()
		{
			if (xmlClassConfiguration == null)
			{
				return;
			}
			// This matches class elements at any depth under the classes node.
			XmlNodeList xmlClasses = xmlClassConfiguration.SelectNodes("descendant::class");
			if (xmlClasses != null)
			{
				foreach (System.Xml.XmlNode xmlClass in xmlClasses)
				{
					ClassInfo classInfo = null;
					try
					{
						classInfo = new ClassInfo();
						try
						{
							// A missing or non-numeric id, for example id="abc", gives ClassID -1,
							// and the entry is still added.
							classInfo.ClassID = Int32.Parse(xmlClass.Attributes["id"].Value);
						}
						catch
						{
							classInfo.ClassID = -1;
						}
						// A missing name, type or classGUID attribute, or a malformed GUID, throws
						// here. The empty catch below then skips only this entry, and the loop
						// goes on.
						classInfo.ClassName = xmlClass.Attributes["name"].Value;
						classInfo.ClassTypeAndAssemblyInfo = xmlClass.Attributes["type"].Value;
						classInfo.ClassGUID = new System.Guid(xmlClass.Attributes["classGUID"].Value);
						XmlAttribute localDataAdapterAttr = xmlClass.Attributes["localAdapter"];
						// An absent or empty attribute leaves the property at its ClassInfo
						// default.
						if ((localDataAdapterAttr != null) && (localDataAdapterAttr.Value != ""))
						{
							classInfo.LocalDataAdapterInfo = localDataAdapterAttr.Value;
						}
						XmlAttribute remoteDataAdapterAttr = xmlClass.Attributes["remoteAdapter"];
						if ((remoteDataAdapterAttr != null) && (remoteDataAdapterAttr.Value != ""))
						{
							classInfo.RemoteDataAdapterInfo = remoteDataAdapterAttr.Value;
						}
						XmlAttribute sdkAttr = xmlClass.Attributes["sdkType"];
						if ((sdkAttr != null) && (sdkAttr.Value != ""))
						{
							classInfo.SDKTypeAndAssemblyInfo = sdkAttr.Value;
						}
						// Nothing clears the collection, so calling Load(true) again on the same
						// instance adds the entries a second time.
						classes.Add(classInfo);
					}
					catch (Exception)
					{
					}					
				}//end for
			}
		}

		/// <summary>
		/// The sdkType attribute is written so an SDK type set on classInfo is kept in the
		/// file.
		/// </summary>
		public void AddClass(ClassInfo classInfo)
		{
			// create <class> element
			XmlElement classElement = xmlConfig.CreateElement("class");

			// add attributes to element
			XmlAttribute attr = xmlConfig.CreateAttribute("id");
			// The id is written as a decimal string, so GetClasses can parse it back.
			attr.Value = classInfo.ClassID.ToString();
			classElement.Attributes.Append(attr);

			attr = xmlConfig.CreateAttribute("name");
			attr.Value = classInfo.ClassName;
			classElement.Attributes.Append(attr);

			attr = xmlConfig.CreateAttribute("type");
			attr.Value = classInfo.ClassTypeAndAssemblyInfo;
			classElement.Attributes.Append(attr);

			attr = xmlConfig.CreateAttribute("classGUID");
			attr.Value = classInfo.ClassGUID.ToString();
			classElement.Attributes.Append(attr);

			attr = xmlConfig.CreateAttribute("localAdapter");
			// The localAdapter, remoteAdapter and sdkType attributes are written even when empty;
			// GetClasses treats an empty value as unset.
			attr.Value = classInfo.LocalDataAdapterInfo;
			classElement.Attributes.Append(attr);

			attr = xmlConfig.CreateAttribute("remoteAdapter");
			attr.Value = classInfo.RemoteDataAdapterInfo;
			classElement.Attributes.Append(attr);

			attr = xmlConfig.CreateAttribute("sdkType");
			attr.Value = classInfo.SDKTypeAndAssemblyInfo;
			classElement.Attributes.Append(attr);

			// add to this class' configuration
			xmlClassConfiguration.AppendChild(classElement);
			
		}

		public void RemoveClass(ClassInfo classInfo)
		{
			// Only direct children of the classes node are searched, matched by name alone. At
			// most one element is removed, even if the name appears more than once.
			XmlNode xmlClass = xmlClassConfiguration.SelectSingleNode("class[@name='" + classInfo.ClassName + "']");
			if (xmlClass != null)
			{
				xmlClassConfiguration.RemoveChild(xmlClass);
			}
		}

		public void UpdateClass(ClassInfo classInfo)
		{
			// Nothing happens if no element matches. Only type and the two adapter attributes
			// change; id, classGUID and sdkType are left as they are.
			XmlNode xmlClass = xmlClassConfiguration.SelectSingleNode("class[@name='" + classInfo.ClassName + "']");
			if (xmlClass == null)
			{
				return;
			}

			XmlAttributeCollection xmlAttr = xmlClass.Attributes;
			// Assumes the matched element already has a type attribute; missing localAdapter and
			// remoteAdapter attributes are added.
			xmlAttr["type"].Value = classInfo.ClassTypeAndAssemblyInfo;
			((XmlElement)xmlClass).SetAttribute("localAdapter", classInfo.LocalDataAdapterInfo);
			((XmlElement)xmlClass).SetAttribute("remoteAdapter", classInfo.RemoteDataAdapterInfo);
		}
		#endregion
	}
}
