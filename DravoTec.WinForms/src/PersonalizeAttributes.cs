/*
 * Holds a chart's personalization options as a flag set plus a name, and copies the chart's
 * configuration to and from per-user isolated storage. Save and Load export or import the chart as
 * a binary template, using a file name built from Name or the chart's UniqueID. SetAsDefault keeps
 * an in-memory snapshot of the current configuration. RestoreDefault imports that snapshot once
 * and then discards it, and Dispose closes any snapshot still held. A chart must be given through
 * the internal constructor or AttachChart before any of these are called.
 */
using System;
using System.IO;
using DravoTec.WinForms.Internal;

namespace DravoTec.WinForms
{
	/// <summary>
	/// PersonalizeAttributes specifies attributes of personalization feature.
	/// </summary>
	[System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
	public class PersonalizeAttributes : IPersistable, IDisposable
	{
		const char Separator = 'S';
		const char Terminator = 'L';

		Chart m_Chart;
		string m_Name;
		PersonalizeOptions m_Flags;
		/// <summary>
		/// Snapshot written by SetAsDefault; it is non-null exactly when CanRestore is true.
		/// </summary>
		Stream m_OriginalConfiguration;
		string m_FileName;

		/// <summary>
		/// Constructs new PersonalizeAttributes.
		/// </summary>
		public PersonalizeAttributes()
		{
			m_Flags = PersonalizeOptions.None;
			
		}
		
		internal PersonalizeAttributes(Chart chart) : this()
		{ 
			m_Chart = chart;
		}

		#region IPersistable Members
		void IPersistable.Serialize(bool reading, IPersistBase p)
		{
			p.Serialize("Name", ref m_Name);
			// The XML form writes each option as a named boolean with its own default. The binary
			// form stores the whole flag set and the file name in order, without names.
			if ((p.Flags & PersFlags.Xml) != 0)
			{
				Serialize(p, "AutoLoad", PersonalizeOptions.AutoLoad, false);
				Serialize(p, "AutoSave", PersonalizeOptions.AutoSave, false);
				Serialize(p, "EnableRestore", PersonalizeOptions.EnableRestore, true);
				Serialize(p, "Enabled", PersonalizeOptions.Enabled, true);
			}
			else
			{
				m_Flags = (PersonalizeOptions)p.Serialize(null, m_Flags, PersonalizeOptions.None);
				p.Serialize(null, ref m_FileName);
			}
		}
		#endregion

		public void Dispose()
		{
			if (m_OriginalConfiguration != null)
				m_OriginalConfiguration.Close();
		}
		
		void Serialize(IPersistBase p, 
			string name, PersonalizeOptions flag, bool defaultValue)
		{				
			// The current bit is the value written. When reading, p replaces v and SetFlag stores
			// it back, so one call serves both directions.
			bool v = ((m_Flags & flag) != 0);
			p.Serialize(name, ref v, defaultValue);
			SetFlag(flag, v);
		}

		internal PersonalizeOptions Flags
		{
			get { return m_Flags; }
			set { m_Flags = value; }
		}

		void SetFlag(PersonalizeOptions flag, bool state)
		{
			if (state)
				m_Flags |= flag;
			else
				m_Flags &= ~flag;
		}

		string GetFileName()
		{
			string name = m_Name;
			// With no name, the chart's UniqueID is used instead. For example, "/a/b" loses its
			// leading slash, becomes "a.b" and yields "a.b.chf".
			if ((string.IsNullOrEmpty(name)))
				name = m_Chart.UniqueID;
			if (name[0] == '/')
				name = name.Substring(1);
			name = name.Replace("/", ".");
			return name + ".chf";
		}

		internal void AttachChart(Chart chart)
		{
			m_Chart = chart;
		}

		public override string ToString()
		{
			return "Personalization Attributes";
		}
		#region Attributes
		[Internal.EldevexDescription("PersonalizeAttributes.Name")]
		[System.ComponentModel.DefaultValue(null)]
		[System.ComponentModel.NotifyParentProperty(true)]
		public string Name
		{
			get { return m_Name; }
			set { m_Name = value; }
		}
		[Internal.EldevexDescription("PersonalizeAttributes.AutoLoad")]
		[System.ComponentModel.DefaultValue(false)]
		[System.ComponentModel.NotifyParentProperty(true)]
		public bool AutoLoad
		{
			get 
			{ 
				return (m_Flags & PersonalizeOptions.AutoLoad) != 0; 
			}
			set 
			{ 
				SetFlag(PersonalizeOptions.AutoLoad, value); 
			}
		}
		[Internal.EldevexDescription("PersonalizeAttributes.AutoSave")]
		[System.ComponentModel.DefaultValue(false)]
		[System.ComponentModel.NotifyParentProperty(true)]
		public bool AutoSave
		{
			get 
			{ 
				return (m_Flags & PersonalizeOptions.AutoSave) != 0; 
			}
			set 
			{ 
				SetFlag(PersonalizeOptions.AutoSave, value); 
			}
		}

		[Internal.EldevexDescription("PersonalizeAttributes.EnableRestore")]
		[System.ComponentModel.DefaultValue(true)]
		[System.ComponentModel.NotifyParentProperty(true)]
		public bool EnableRestore
		{
			get 
			{ 
				return (m_Flags & PersonalizeOptions.EnableRestore) != 0; 
			}
			set 
			{ 
				SetFlag(PersonalizeOptions.EnableRestore, value); 
			}
		}

		[System.ComponentModel.Browsable(false)]
		public bool CanRestore
		{
			get { return m_OriginalConfiguration != null; }
		}

		[Internal.EldevexDescription("PersonalizeAttributes.Enabled")]
		[System.ComponentModel.DefaultValue(true)]
		[System.ComponentModel.NotifyParentProperty(true)]
		public bool Enabled
		{
			get 
			{ 
				return (m_Flags & PersonalizeOptions.Enabled) != 0; 
			}
			set 
			{ 
				SetFlag(PersonalizeOptions.Enabled, value); 
			}
		}
		
		#endregion
		public void RestoreDefault()
		{
			if (! CanRestore)
				return;

			// Export left the stream at its end, so it is rewound before importing.
			m_OriginalConfiguration.Position = 0;
			m_Chart.Import(FileFormat.BinaryTemplate, m_OriginalConfiguration);
			m_Chart.ClearStateFlags();		
			// The snapshot is dropped after one restore, so CanRestore stays false until
			// SetAsDefault runs again.
			m_OriginalConfiguration.Close();
			m_OriginalConfiguration = null;
			m_FileName = null;
		}

		public void SetAsDefault()
		{
			if (m_OriginalConfiguration == null)
				m_OriginalConfiguration = new MemoryStream();
			else
				m_OriginalConfiguration.Position = 0;
			m_Chart.Export(FileFormat.BinaryTemplate, m_OriginalConfiguration);
			m_Chart.ClearStateFlags();		
			m_Chart.InvalidateComponents(RepaintFlags.Layouts);
		}

		/// <summary>
		/// Saves chart's configuration to isolated storage.
		/// </summary>
		/// <returns>Returns true if configuration is successfully saved to isolated storage.
		/// </returns>
		public bool Save()
		{
			System.IO.IsolatedStorage.IsolatedStorageFile isf;
			try
			{
				isf = System.IO.IsolatedStorage.IsolatedStorageFile.GetUserStoreForDomain();
			}
			catch(System.IO.IsolatedStorage.IsolatedStorageException)
			{
				return false;
			}		
			string name = GetFileName();
			try
			{
				// Any earlier file is deleted first, and a failed delete is ignored, because
				// CreateNew below throws if the file already exists.
				isf.DeleteFile(name);
			}
			catch(System.IO.IsolatedStorage.IsolatedStorageException)
			{}
			try
			{
				System.IO.IsolatedStorage.IsolatedStorageFileStream fs = 
                    new System.IO.IsolatedStorage.IsolatedStorageFileStream(name, System.IO.FileMode.CreateNew, isf);
				m_Chart.Export(FileFormat.BinaryTemplate, fs);
				fs.Close();
			}
			catch(System.IO.IsolatedStorage.IsolatedStorageException)
			{
				isf.Close();
				return false;
			}
			isf.Close();
			return true;
		}

		/// <summary>
		/// Loads chart's configuration from isolated storage.
		/// </summary>
		/// <returns>Returns true if configuration is successfully loaded from isolated storage.
		/// </returns>
		public bool Load()
		{
			System.IO.IsolatedStorage.IsolatedStorageFile isf;
			try
			{
				isf = System.IO.IsolatedStorage.IsolatedStorageFile.GetUserStoreForDomain();
			}
			catch(System.IO.IsolatedStorage.IsolatedStorageException)
			{
				return false;
			}
			bool fileFound = true;
			try
			{
				System.IO.IsolatedStorage.IsolatedStorageFileStream fs = 
					new System.IO.IsolatedStorage.IsolatedStorageFileStream(GetFileName(), System.IO.FileMode.Open, isf);
				// The current options are saved and put back after Import, so a loaded template
				// cannot change them.
				PersonalizeOptions flags = m_Flags;
				m_Chart.Import(FileFormat.BinaryTemplate, fs);
				m_Flags = flags;
				fs.Close();
			}
			catch(System.IO.IsolatedStorage.IsolatedStorageException)
			{
				fileFound = false;
			}
			catch(System.IO.FileNotFoundException)
			{
				fileFound = false;
			}
			isf.Close();
			return fileFound;
		}
	}
}
