/*
 * Keeps a chart's add-on objects in one main list plus lazily created per-interface lists, and
 * maps integer command keys to gallery types and their sub-type indexes. Adding runs through
 * AddCore, which sets the chart as ambient, replaces a gallery of the same class in place, fills
 * each matching typed list, and attaches the extension when a container is given. AttachToChart
 * binds or releases every extension and its gallery commands. InvokeOnExtensions calls a named
 * method on one typed list through reflection. Persistence writes the main list item by item and
 * reads it back through ReplaceOrAdd.
 */
namespace DravoTec.WinForms {



using System;
using System.ComponentModel;
using System.Collections;
using DravoTec.WinForms.Internal;




/// <summary>
/// The main list is the public view for the indexer, Count, enumeration and CopyTo, and the typed
/// lists feed InvokeOnExtensions.
/// </summary>
public sealed class ExtensionCollection : ICollection, IPersistable {
	/// <summary>
	/// Slot i holds the objects assignable to extensionTypes[i]. Slot 0 always exists, while the
	/// other slots stay null until an extension of that interface is added.
	/// </summary>
	ArrayList[]					arrays = new ArrayList[extensionTypes.Length];
    Chart chart;
	/// <summary>
	/// Filled only through RegisterGalleryType, and dropped to null when the collection is detached
	/// from a chart.
	/// </summary>
	Hashtable extCommands = null; //key - (int), value - (IGalleryType, int)
	EventHandler createObject;
    /// <summary>
    /// Order matters: ExtensionKind values are cast to indexes into this array and into arrays.
    /// Object comes first, so every added extension lands in the main list.
    /// </summary>
    static readonly Type[] extensionTypes = {
                                       typeof(Object),
                                       typeof(IPaintX),
                                       typeof(IMouseX),
                                       typeof(IKeyboardX),
                                       typeof(IDataX)
                                   };

	public ExtensionCollection()
	{
		// Only the main list is created up front, and every other slot is checked for null before
		// use.
		arrays[0] = new ArrayList();
	}

	internal ExtensionCollection(Chart chartP) : this()
    {
        chart = chartP;
    }

	/// <summary>
	/// Saving writes Count and then Item0, Item1 and so on, each with its full type. Loading reads
	/// them back in that order.
	/// </summary>
	void IPersistable.Serialize(bool save, IPersistBase persist) {
		int i;
		int count = 0;
		System.Globalization.CultureInfo culture = persist.Culture;
		if (save) {
			count = MainList.Count;
			persist.Serialize("Count", ref count, 0);
			i = 0;
			foreach (object extension in MainList) {
				persist.Serialize("Item" + i.ToString(culture), extension, null, ObjFlags.CreateObject | ObjFlags.FullType);
				i++;
			}
			return;
		}
		persist.Serialize("Count", ref count, 0);
		for (i = 0; i < count; i++) {
			object extension = persist.Serialize("Item" + i.ToString(culture), null, null, ObjFlags.CreateObject);
			// Going through ReplaceOrAdd lets a loaded object take the place of an existing one of
			// a compatible class instead of adding a duplicate.
			ReplaceOrAdd(extension);
		}
	}


    /// <summary>
    /// Removes obj from every typed list whose interface it implements, including the main list
    /// through the Object slot.
    /// </summary>
    void RemoveFromTypeLists(object obj)
    {
        int i = 0;
        foreach (Type type in extensionTypes) {
            if (type.IsInstanceOfType(obj)) {
                if (arrays[i] != null)
                    arrays[i].Remove(obj);
            }
            i++;
        }
    }

    /// <summary>
    /// An entry is replaced when obj is an instance of that entry's runtime class. With the Object
    /// slot, this means any main-list item of obj's class or a base class. AddCore runs only when
    /// no slot had such an entry.
    /// </summary>
    void ReplaceOrAdd(object obj)
    {
        bool found = false;
        int i = 0;
        foreach(Type type in extensionTypes) {
            if (type.IsInstanceOfType(obj)) {
                ArrayList arrT = arrays[i];
                if (arrT != null) {
                    int j;
                    for (j = 0; j < arrT.Count; j++) {
                        if (arrT[j] != null && arrT[j].GetType().IsInstanceOfType(obj)) {
                            arrT[j] = obj;
                            found = true;
                        }
                    }
                }
            }
            i++;
        }
        if (!found)
            AddCore(null, obj);
    }

	/// <summary>
	/// Removes both the key from the table and the matching command on the chart, using the key
	/// looked up for this gallery instance.
	/// </summary>
	void RemoveGalleryCommands(object obj) {
		IGalleryType galleryType = obj as IGalleryType;
		if (galleryType != null) {
			int index;
			int key = GetKeyForGalleryType(galleryType, out index);
			if (extCommands != null)
				extCommands.Remove(key);
			if (chart != null)
				BarVisibilityHelper.RemoveGalleryCommand(chart, key);
		}
	}

	IEnumerator IEnumerable.GetEnumerator() {
		return MainList.GetEnumerator();
	}

	internal int InsertExtension(object obj) {
		return AddCore(chart, obj);
	}

    /// <summary>
    /// The chart is saved first because AttachToChart(null) clears it, and with reset it is
    /// restored at the end. Only the first active gallery found is switched back before detaching.
    /// </summary>
    internal void ResetAll(bool reset)
    {
        Chart c = chart;
        if (reset) {
            foreach (object obj in MainList) {
                if (ResetGalleryIfActive(obj, chart))
                    break;
            }
            AttachToChart(null);
        }

        // Typed slots go back to null so AddCore recreates them later. The main list is only
        // cleared, since MainList relies on slot 0 existing.
        for (int i = 1; i < arrays.Length; i++) {
            if (arrays[i] != null) {
                arrays[i].Clear();
                arrays[i] = null;
            }
        }
        arrays[0].Clear();

        if (reset)
            chart = c;
    }

	ArrayList MainList {
		get {
			return arrays[0];
		}
	}

	/// <summary>
	/// Returns null with index 0 when the key is unknown or no gallery was ever registered.
	/// </summary>
	internal IGalleryType GetGalleryType(int key, out int index) {
		index = 0;
		if (extCommands == null)
			return null;
		GalleryEntry entry = (GalleryEntry)extCommands[key];
		if (entry == null)
			return null;
		index = entry.Index;
		return entry.GalleryType;
	}

	/// <summary>
	/// Does a linear search by reference over the table and returns the first key whose entry holds
	/// this exact instance.
	/// </summary>
	internal int GetKeyForGalleryType(IGalleryType galleryType, out int index) {
		index = 0;
		if (extCommands != null) {
			foreach (DictionaryEntry item in extCommands) {
				GalleryEntry entry = (GalleryEntry)item.Value;
				if (entry.GalleryType == galleryType) {
					index = entry.Index;
					return (int)item.Key;
				}
			}
		}
		// Fixed fallback key returned, with index 0, when there is no table or no entry matches.
		return 29482;
	}

	/// <summary>
	/// The id of a gallery type: its command key when it is registered here, the built-in gallery
	/// of the same class otherwise, and 0 when it is neither.
	/// </summary>
	internal int GetGalleryId(IGalleryType galleryType) {
		int index;
		int key = GetKeyForGalleryType(galleryType, out index);
		if (extCommands != null && extCommands.ContainsKey(key) && ((GalleryEntry)extCommands[key]).GalleryType == galleryType)
			return key;
		if (chart != null) {
			// Creates each built-in gallery from value 1 through Gantt and compares runtime
			// classes, so a match returns the enum value as the id.
			for (int g = 1; g <= (int)Gallery.Gantt; g++) {
				IGalleryType builtIn;
				IGalleryTypeEx builtInEx;
				chart.AllSeries.CreateGalleryType((Gallery)g, out builtIn, out builtInEx);
				if (builtIn != null && builtIn.GetType() == galleryType.GetType())
					return g;
			}
		}
		return 0;
	}

	/// <summary>Adds a gallery type as an extension and returns its command key and sub-type index.</summary>
	internal int AddGalleryType(IGalleryType galleryType, out int index) {
		AddCore(chart, galleryType);
		return GetKeyForGalleryType(galleryType, out index);
	}

	/// <summary>
	/// Returns 0 except when a registered gallery of the same class is replaced, in which case it
	/// returns that gallery's command key.
	/// </summary>
	internal int AddCore(IContainerX container, object obj) {
		if (chart != null)
			AmbientUtils.SetAmbient(obj, chart);
		IGalleryType galleryType = obj as IGalleryType;
		IExtensionX extension = obj as IExtensionX;
		if (galleryType != null) {
			ArrayList mainList = arrays[0];
			for (int i = 0; i < mainList.Count; i++) {
				object existing = mainList[i];
				// An exact class match counts as the same gallery. The new instance takes over the
				// old one's main-list slot, and no second entry is added.
				if (existing.GetType() == obj.GetType()) {
					if (obj != existing)
						mainList[i] = obj;
					if (extCommands == null)
						return 0;
					int index;
					// The table entries still hold the old instance, so the key is looked up from
					// existing. Then NumTypes consecutive keys are retargeted. For example, with
					// key 100 and three types, entries 100, 101 and 102 all point to the new
					// gallery.
					int key = GetKeyForGalleryType(existing as IGalleryType, out index);
					int numTypes = (int)galleryType.GetAttr(0, GalleryAttribute.NumTypes, 0, null);
					for (int j = 0; j < numTypes; j++) {
						GalleryEntry entry = (GalleryEntry)extCommands[key + j];
						entry.GalleryType = galleryType;
					}
					return key;
				}
			}
			// A gallery that is also an extension is added to the main list by the Object slot in
			// the loop below, so it is not added here as well.
			if (extension == null)
				mainList.Add(galleryType);
			if (chart != null)
				BarVisibilityHelper.AddGalleryTypeCommands(chart, galleryType);
		}
		if (extension != null) {
			BarVisibilityHelper.GetCommandResources();
			int i = 0;
			foreach (Type type in extensionTypes) {
				if (type.IsInstanceOfType(extension)) {
					ArrayList list = arrays[i];
					if (list == null) {
						list = new ArrayList();
						arrays[i] = list;
					}
					list.Add(extension);
				}
				i++;
			}
			if (container != null) {
				extension.Attach(container);
				MarkSerializeSeries(extension);
				if (chart.ShouldSerializeCommands()) {
					ICommandCollection commands = chart.Commands;
					// IgnoreDirty is set only for the InitializeCommands call and then restored to
					// its earlier value.
					bool ignoreDirty = commands.IgnoreDirty;
					commands.IgnoreDirty = true;
					extension.InitializeCommands(chart.Commands);
					commands.IgnoreDirty = ignoreDirty;
				}
			}
		}
		// In design mode the cached type descriptors of the chart are refreshed after every add.
		IAmbient ambient = chart;
		if (ambient != null && ambient.DesignMode)
			TypeDescriptor.Refresh(chart);
		return 0;
	}

	/// <summary>
	/// A key registered again overwrites the earlier entry, and the table is created on first use.
	/// </summary>
	internal void RegisterGalleryType(int key, IGalleryType galleryType, int index) {
		if (extCommands == null)
			extCommands = new Hashtable();
		extCommands[key] = new GalleryEntry(galleryType, index);
	}

	static bool NeedsSeriesSerialization(IExtensionX extension) {
		return (extension.ExtensionInfo.Flags & ExtensionInfo.Flag.NoDesignTimeSerializeSeries) != 0;
	}


	void MarkSerializeSeries(IExtensionX extension) {
		if (NeedsSeriesSerialization(extension))
			chart.InternalFlag = chart.InternalFlag | ChartState.SerializeSeries;
	}

	/// <summary>
	/// The flag is cleared and then set again if any remaining extension still needs it, so
	/// removing one extension does not drop a flag that another one requires.
	/// </summary>
	void UpdateSerializeSeriesFlag() {
		if (chart != null) {
			chart.InternalFlag &= ~ChartState.SerializeSeries;
			foreach (object extension in MainList) {
				IExtensionX ext = extension as IExtensionX;
				if (ext != null && NeedsSeriesSerialization(ext)) {
					chart.InternalFlag = chart.InternalFlag | ChartState.SerializeSeries;
					break;
				}
			}
		}
	}

	/// <summary>
	/// The method name is the enum value's name, looked up on the interface for that slot.
	/// Extensions are called in insertion order, and the first one that returns true stops the
	/// loop. It returns false when the slot is out of range or empty.
	/// </summary>
	internal bool InvokeOnExtensions(ExtensionKind iFI, Enum extFlag, params object[] parameters) {
		bool rv = false;
		int i = (int)iFI;
		string method;
		if (i >= arrays.Length || arrays[i] == null)
			return false;
		method = extFlag.ToString();
		foreach (object item in arrays[i]) {
			System.Reflection.MethodInfo mi = extensionTypes[i].GetMethod(method);
			if (mi != null) {
				rv = (bool)mi.Invoke(item, System.Reflection.BindingFlags.Default, null, parameters, System.Globalization.CultureInfo.InvariantCulture);
				if (rv)
					break;
			}
		}
		return rv;
	}

	#region BeginInit EndInit support

	/// <summary>
	/// All extensions initialize against the commands while dirty tracking is off, and the earlier
	/// IgnoreDirty value is restored afterwards.
	/// </summary>
	internal void InitializeAllCommands(CommandCollection commands) {
		ICommandCollection cmds = commands;
		bool isDirty = cmds.IgnoreDirty;
		cmds.IgnoreDirty = true;
		foreach (object obj in MainList) {
			IExtensionX extension = obj as IExtensionX;
			if (extension != null)
				extension.InitializeCommands(commands);
		}
		cmds.IgnoreDirty = isDirty;
	}

	/// <summary>
	/// A non-null chart binds every extension: reserved commands are reset, then each extension
	/// gets its ambient, Attach and series flag, then commands are initialized, and last the
	/// gallery commands are added.
	/// </summary>
	internal void AttachToChart(Chart c) {
		if (c != null) {
			chart = c;
			if (chart.ShouldSerializeCommands()) {
				ICommandCollection commands = chart.Commands;
				commands.ResetReserved();
			}
			foreach (object obj in MainList) {
				IExtensionX extension = obj as IExtensionX;
				if (extension != null) {
					AmbientUtils.SetAmbient(obj, c);
					extension.Attach(c);
					MarkSerializeSeries(extension);
				}
			}
			if (chart.ShouldSerializeCommands())
				InitializeAllCommands(chart.Commands);
			foreach (object obj in MainList) {
				IGalleryType galleryType = obj as IGalleryType;
				if (galleryType != null)
					BarVisibilityHelper.AddGalleryTypeCommands(c, galleryType);
			}
			return;
		}

		// A null chart releases everything: reserved commands, every registered gallery command
		// key, and each extension detached from last to first. Then the series flag is recomputed
		// and the chart reference cleared.
		if (chart != null && chart.ShouldSerializeCommands()) {
			ICommandCollection commands = chart.Commands;
			commands.ResetReserved();
		}
		if (chart != null && extCommands != null) {
			foreach (DictionaryEntry entry in extCommands) {
				BarVisibilityHelper.RemoveGalleryCommand(chart, (int)entry.Key);
			}
			extCommands = null;
		}
		for (int i = MainList.Count - 1; i >= 0; i--) {
			IExtensionX extension = MainList[i] as IExtensionX;
			if (extension != null)
				extension.Attach(null);
		}
		UpdateSerializeSeriesFlag();
		chart = null;
	}

	/// <summary>
	/// When value is the chart's active gallery, the chart is switched to Lines and true is
	/// returned.
	/// </summary>
	static bool ResetGalleryIfActive(object value, Chart rc) {
		IGalleryTypeEx def = value as IGalleryTypeEx;
		if (def != null && rc != null && rc.AllSeries.GalleryTypeEx == def) {
			rc.AllSeries.ActivateGalleryType(Gallery.Lines, (int)Gallery.Lines, rc.AllSeries.GetGalleryType(Gallery.Lines), null, false);
			return true;
		}
		return false;
	}

	#endregion

	/// <summary>
	/// A stored non-component whose type name matches the requested type is handed back as the
	/// object to use. Otherwise the request goes on to the delegate set through
	/// CreateObjectDelegate, if any.
	/// </summary>
	internal void OnCreateSerializedObject(object sender, EventArgs e) {
		CreateSerializedObjectEventArgs args = (CreateSerializedObjectEventArgs)e;
		foreach (object item in MainList) {
			if (!(item is IComponent) && item.GetType().ToString() == args.Type.ToString()) {
				//only non-visual components live stand-alone
				args.Object = item;
				return;
			}
		}
		if (createObject != null)
			createObject(sender, e);
	}

	internal EventHandler CreateObjectDelegate {
		get {
			return createObject;
		}
		set {
			createObject = value;
		}
	}
	#region ICollection Members

	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public int Count {
		get {
			return MainList.Count;
		}
	}

	#endregion

	#region Extensions

	/// <summary>
	/// Uses the current chart as container, so the extension is attached only while the collection
	/// is bound to a chart.
	/// </summary>
	public void Add(object obj) {
		AddCore(chart, obj);
	}

	/// <summary>
	/// The gallery is switched away only if it is active. Its command keys are removed last.
	/// </summary>
	public void Remove(object obj) {
		RemoveFromTypeLists(obj);
		ResetGalleryIfActive(obj, chart);
		IExtensionX extension = obj as IExtensionX;
		if (extension != null) {
			extension.Attach(null);
			UpdateSerializeSeriesFlag();
		}
		RemoveGalleryCommands(obj);
	}
	public object this[int n] {
		get {
			ArrayList mainList = MainList;
			// An index past the end yields null instead of an exception.
			return n < mainList.Count ? mainList[n] : null;
		}
	}
	/// <summary>
	/// Returns the first main-list item assignable to type, in insertion order, or null.
	/// </summary>
	public object Find(Type type) {
		foreach (object extension in MainList) {
			if (type.IsInstanceOfType(extension)) {
				return extension;
			}
		}
		return null;
	}

	public int IndexOf(object extension) {
		return MainList.IndexOf(extension);
	}


	/// <summary>
	/// Switches away from an active gallery, detaches every extension, then empties all lists and
	/// keeps the chart reference.
	/// </summary>
	public void Clear() {
		ResetAll(true);
	}

	public void CopyTo(Array array, int index) {
		MainList.CopyTo(array, index);
	}
	#endregion

	#region ICollection Members

	object ICollection.SyncRoot {
		get {
			return MainList.SyncRoot;
		}
	}

	bool ICollection.IsSynchronized {
		get {
			return MainList.IsSynchronized;
		}
	}

	#endregion

	/// <summary>
	/// A gallery instance paired with the sub-type index that one command key selects.
	/// </summary>
	internal sealed class GalleryEntry {
		internal IGalleryType GalleryType;
		internal int Index;

		public GalleryEntry(IGalleryType galleryType, int index) {
			GalleryType = galleryType;
			Index = index;
		}
	}
}

} // namespace DravoTec.WinForms
