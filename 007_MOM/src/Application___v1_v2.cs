namespace MOM
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.InteropServices;
    using System.Runtime.CompilerServices;
    
    /// <summary>
    /// This interface is imported from COM rather than implemented in managed code, so its GUID
    /// must equal the interface ID the client registers. A changed GUID makes the cast from the
    /// application object fail with an invalid-cast error. Because no InterfaceType attribute is
    /// given, the interface is treated as dual. The declaration order of members therefore fixes
    /// the vtable slots, and moving, inserting or removing any member shifts every later call onto
    /// the wrong native method. The FHidden flag only hides the interface from type browsers and
    /// does not affect calls.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [Guid("61F03B54-1C9B-4B65-B899-90DA8F40206A")]
    [ComImport()]
    public interface Application___v1
    {
        
        /// <summary>
        /// Gibt ein Application-Objekt zurück, das den Microsoft Outlook Application darstellt
        /// </summary>
        [DispId(1745027086)]
        Application Application
        {
            // InternalCall together with ComImport routes the call through the runtime's COM stub,
            // so no managed body may exist. The DispId must match the type library for late-bound
            // callers. Interface marshaling returns the typed wrapper directly.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1745027086)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
        
        /// <summary>
        /// Gibt den Objekttyp zurück
        /// </summary>
        [DispId(1745027085)]
        OlObjectClass Class
        {
            // The enum is marshaled as a 32-bit integer. A value the client returns that has no
            // named member in OlObjectClass still arrives as a plain number rather than throwing.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1745027085)]
            get;
        }
        
        /// <summary>
        /// Gibt den NameSpace zurück, das das MAPI-Namespace-Objekt darstellt, das im aktuellen Profil definiert wird
        /// </summary>
        [DispId(1745027084)]
        NameSpace Session
        {
            // The returned wrapper holds a COM reference. Callers that need the client to shut
            // down promptly should release it when they are done rather than rely on finalization.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1745027084)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
        
        /// <summary>
        /// Gibt das übergeordnete Objekt als Dispatch-Objekt zurück
        /// </summary>
        [DispId(1745027083)]
        object Parent
        {
            // IDispatch marshaling yields a late-bound object, so callers must cast or use dynamic
            // to reach its members.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1745027083)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
        }
        
        /// <summary>
        /// Gibt ein Assistant-Objekt zurück, das den Office-Assistenten kapselt
        /// </summary>
        [DispId(1745027082)]
        Assistant Assistant
        {
            // The getter's DispId repeats the property's DispId. Both must stay equal or the
            // dispatch and vtable views of the member disagree.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1745027082)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
        
        /// <summary>
        /// Gibt den Anzeigenamen der Anwendung zurück
        /// </summary>
        [DispId(1745027081)]
        string Name
        {
            // BStr marshaling copies the native string into a managed string and frees the native
            // BSTR. A null BSTR from the client arrives as null.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            [DispId(1745027081)]
            get;
        }
        
        /// <summary>
        /// Gibt die aktuelle Version des Microsoft Outlook Application zurück
        /// </summary>
        [DispId(1745027080)]
        string Version
        {
            // The version is returned as text, so callers must parse it before comparing versions
            // numerically.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            [DispId(1745027080)]
            get;
        }
        
        /// <summary>
        /// Gibt ein Explorer-Objekt zurück, das den aktuell aktiven Explorer darstellt
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809359)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object ActiveExplorer();
        
        /// <summary>
        /// Gibt ein Inspector-Objekt zurück, das das Element in einem Inspector darstellt, das aktuell angezeigt wird
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809360)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object ActiveInspector();
        
        /// <summary>
        /// Erstellt ein Element ohne im Ordner gespeichert zu werden
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809361)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object CreateItem([In()] OlItemType ItemType);
        
        /// <summary>
        /// Erstellt ein Element aus einem Outlook-Vorlagenelement (.oft).
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809362)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object CreateItemFromTemplate([In()] [MarshalAs(UnmanagedType.BStr)] string TemplatePath, [In()] [Optional()] [MarshalAs(UnmanagedType.Struct)] object InFolder);
        
        /// <summary>
        /// Erstellt neue MAPI-Objekte, die nicht von Outlook verwaltet werden
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809363)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object CreateObject([In()] [MarshalAs(UnmanagedType.BStr)] string ObjectName);
        
        /// <summary>
        /// Gibt das Namespace-Objekt auf dem angeforderten Protokoll zurück
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809364)]
        [return: MarshalAs(UnmanagedType.Interface)]
        NameSpace GetNamespace([In()] [MarshalAs(UnmanagedType.BStr)] string strType);
        
        /// <summary>
        /// Schließt ein Microsoft Outlook Application
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809365)]
        void Quit();
        
        /// <summary>
        /// Gibt ein COMAddIns-Objekt zurück, das einen Satz aller COM-Add-In-Programme kapselt, die einer Anwendung zur Verfügung stehen
        /// </summary>
        [DispId(1745027079)]
        COMAddIns COMAddIns
        {
            // The property DispIds count down from 1745027086 in declaration order. 1745027079
            // here sits between Quit and Explorers, and that sequence has to be kept if members
            // are re-declared.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1745027079)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
        
        /// <summary>
        /// Gibt ein Explorers-Objekt zurück, das alle offenen Explorer-Fenster darstellt
        /// </summary>
        [DispId(1745027078)]
        Explorers Explorers
        {
            // The returned collection wrapper is separate from the application object and holds
            // its own COM reference.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1745027078)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
        
        /// <summary>
        /// Gibt ein Inspectors-Objekt zurück, das alle offenen Inspector-Objekt darstellt (die Elemente, die die geöffnet werden)
        /// </summary>
        [DispId(1745027077)]
        Inspectors Inspectors
        {
            // Same marshaling as Explorers. The collection reflects the windows open at the moment
            // of the call.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1745027077)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
        
        /// <summary>
        /// Gibt ein LanguageSettings-Objekt zurück, das die Sprache kapselt, die von Microsoft Outlook verwendet wird
        /// </summary>
        [DispId(1745027076)]
        LanguageSettings LanguageSettings
        {
            // Interface marshaling requires the client to return an object that supports the
            // LanguageSettings interface. Otherwise the cast fails at the call site.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1745027076)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
        
        /// <summary>
        /// Gibt an, wie Microsoft Outlook installiert ist oder installiert werden soll
        /// </summary>
        [DispId(1745027075)]
        string ProductCode
        {
            // The value is a string, and an empty result is passed through unchanged.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            [DispId(1745027075)]
            get;
        }
        
        /// <summary>
        /// Gibt ein AnswerWizard-Objekt zurück, das den Link zum Office-Assistenten kapselt
        /// </summary>
        [DispId(1745027074)]
        AnswerWizard AnswerWizard
        {
            // The wrapper is typed, so a null return from the client surfaces as a null reference
            // rather than an exception.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1745027074)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
        
        /// <summary>
        /// Gibt an, ob die Funktion installiert ist oder beim ersten Aufruf bei Bedarf installiert wird; bevor die Funktion verwendet wird, muss das Add-In-Objekt bzw. das Objekt, das die Funktion darstellt, ausgelesen oder abgerufen werden
        /// </summary>
        [DispId(1745027073)]
        MsoFeatureInstall FeatureInstall
        {
            // This property has both a getter and a setter with the same DispId. Under COM rules
            // they occupy two adjacent vtable slots, getter first, and their order must be kept.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1745027073)]
            [return: MarshalAs(UnmanagedType.I4)]
            get;
            // The In attribute makes the value travel one way only, so nothing the client changes
            // is copied back into the caller's variable.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1745027073)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.I4)]
            set;
        }
        
        /// <summary>
        /// Gibt ein Objekt zurück, das den aktuell aktiven Microsoft Outlook-Fensteranzeigemodus (Explorer oder Inspector) darstellt
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809366)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object ActiveWindow();
        
        /// <summary>
        /// Kopiert eine Datei (z. B. eine Outlook-Vorlagendatei (.oft))
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809367)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object CopyFile([In()] [MarshalAs(UnmanagedType.BStr)] string FilePath, [In()] [MarshalAs(UnmanagedType.BStr)] string DestFolderPath);
        
        /// <summary>
        /// Erstellt eine Search-Anfrage
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809368)]
        [return: MarshalAs(UnmanagedType.Interface)]
        Search AdvancedSearch([In()] [MarshalAs(UnmanagedType.BStr)] string Scope, [In()] [Optional()] [MarshalAs(UnmanagedType.Struct)] object Filter, [In()] [Optional()] [MarshalAs(UnmanagedType.Struct)] object SearchSubFolders, [In()] [Optional()] [MarshalAs(UnmanagedType.Struct)] object Tag);
        
        /// <summary>
        /// Gibt den Status einer Suche zurück (Synchron bedeutet abgeschlossen, asynchron bedeutet in Bearbeitung)
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809369)]
        bool IsSearchSynchronous([In()] [MarshalAs(UnmanagedType.BStr)] string LookInFolders);
        
        /// <summary>
        /// The parameter is marshaled as a VARIANT. Any managed value passes through, and an
        /// incompatible one is rejected by the client at run time, not by the compiler.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809370)]
        void GetNewNickNames([In()] [MarshalAs(UnmanagedType.Struct)] object pvar);
        
        /// <summary>
        /// Gibt ein Reminders-Objekt zurück, das die derzeit aktiven Erinnerungen in Microsoft Outlook darstellt
        /// </summary>
        [DispId(1745027072)]
        Reminders Reminders
        {
            // This DispId is the lowest in the 1745027072 to 1745027086 sequence, and the
            // following members use new ranges.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1745027072)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
        
        /// <summary>
        /// The method DispId jumps from 1610809370 to 1610809374. The dispatch IDs come from the
        /// type library and are not renumbered to close that gap.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809374)]
        [return: MarshalAs(UnmanagedType.Interface)]
        Items MyItems();
        
        /// <summary>
        /// Gets or sets the location of the file to which logging is written.
        /// </summary>
        [DispId(1745027103)]
        string LogLocation
        {
            // The attribute order on the accessor does not matter, but the getter must stay before
            // the setter to keep the vtable layout.
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1745027103)]
            get;
            // BStr marshaling for the setter lets a null string reach the client as a null BSTR.
            // The client decides how to treat an empty or null path.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1745027103)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        
        /// <summary>
        /// Gets or sets the log size.
        /// </summary>
        [DispId(1745027104)]
        int LogSize
        {
            // The int is a 32-bit signed value, so sizes above 2147483647 cannot be expressed
            // through this property.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1745027104)]
            get;
            // Because the value is passed by value, the In attribute makes no difference here. The
            // setter must still stay directly after the getter.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1745027104)]
            [param: In()]
            set;
        }
    }
    
    /// <summary>
    /// This is a second declaration with the same members, DispIds and order, differing only in
    /// GUID. Each GUID is a separate QueryInterface request, so code casts to whichever of the two
    /// the running client answers. The two bodies must change together, because a member edited in
    /// only one of them gives that interface a different vtable.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [Guid("589FB376-D027-4625-A5CD-F49065ED1BDE")]
    [ComImport()]
    public interface Application___v2
    {
        
        /// <summary>
        /// Gibt ein Application-Objekt zurück, das den Microsoft Outlook Application darstellt
        /// </summary>
        [DispId(1745027086)]
        Application Application
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1745027086)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
        
        /// <summary>
        /// Gibt den Objekttyp zurück
        /// </summary>
        [DispId(1745027085)]
        OlObjectClass Class
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1745027085)]
            get;
        }
        
        /// <summary>
        /// Gibt den NameSpace zurück, das das MAPI-Namespace-Objekt darstellt, das im aktuellen Profil definiert wird
        /// </summary>
        [DispId(1745027084)]
        NameSpace Session
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1745027084)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
        
        /// <summary>
        /// Gibt das übergeordnete Objekt als Dispatch-Objekt zurück
        /// </summary>
        [DispId(1745027083)]
        object Parent
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1745027083)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
        }
        
        /// <summary>
        /// Gibt ein Assistant-Objekt zurück, das den Office-Assistenten kapselt
        /// </summary>
        [DispId(1745027082)]
        Assistant Assistant
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1745027082)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
        
        /// <summary>
        /// Gibt den Anzeigenamen der Anwendung zurück
        /// </summary>
        [DispId(1745027081)]
        string Name
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            [DispId(1745027081)]
            get;
        }
        
        /// <summary>
        /// Gibt die aktuelle Version des Microsoft Outlook Application zurück
        /// </summary>
        [DispId(1745027080)]
        string Version
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            [DispId(1745027080)]
            get;
        }
        
        /// <summary>
        /// Gibt ein Explorer-Objekt zurück, das den aktuell aktiven Explorer darstellt
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809359)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object ActiveExplorer();
        
        /// <summary>
        /// Gibt ein Inspector-Objekt zurück, das das Element in einem Inspector darstellt, das aktuell angezeigt wird
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809360)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object ActiveInspector();
        
        /// <summary>
        /// Erstellt ein Element ohne im Ordner gespeichert zu werden
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809361)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object CreateItem([In()] OlItemType ItemType);
        
        /// <summary>
        /// Erstellt ein Element aus einem Outlook-Vorlagenelement (.oft).
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809362)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object CreateItemFromTemplate([In()] [MarshalAs(UnmanagedType.BStr)] string TemplatePath, [In()] [Optional()] [MarshalAs(UnmanagedType.Struct)] object InFolder);
        
        /// <summary>
        /// Erstellt neue MAPI-Objekte, die nicht von Outlook verwaltet werden
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809363)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object CreateObject([In()] [MarshalAs(UnmanagedType.BStr)] string ObjectName);
        
        /// <summary>
        /// Gibt das Namespace-Objekt auf dem angeforderten Protokoll zurück
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809364)]
        [return: MarshalAs(UnmanagedType.Interface)]
        NameSpace GetNamespace([In()] [MarshalAs(UnmanagedType.BStr)] string strType);
        
        /// <summary>
        /// Schließt ein Microsoft Outlook Application
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809365)]
        void Quit();
        
        /// <summary>
        /// Gibt ein COMAddIns-Objekt zurück, das einen Satz aller COM-Add-In-Programme kapselt, die einer Anwendung zur Verfügung stehen
        /// </summary>
        [DispId(1745027079)]
        COMAddIns COMAddIns
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1745027079)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
        
        /// <summary>
        /// Gibt ein Explorers-Objekt zurück, das alle offenen Explorer-Fenster darstellt
        /// </summary>
        [DispId(1745027078)]
        Explorers Explorers
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1745027078)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
        
        /// <summary>
        /// Gibt ein Inspectors-Objekt zurück, das alle offenen Inspector-Objekt darstellt (die Elemente, die die geöffnet werden)
        /// </summary>
        [DispId(1745027077)]
        Inspectors Inspectors
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1745027077)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
        
        /// <summary>
        /// Gibt ein LanguageSettings-Objekt zurück, das die Sprache kapselt, die von Microsoft Outlook verwendet wird
        /// </summary>
        [DispId(1745027076)]
        LanguageSettings LanguageSettings
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1745027076)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
        
        /// <summary>
        /// Gibt an, wie Microsoft Outlook installiert ist oder installiert werden soll
        /// </summary>
        [DispId(1745027075)]
        string ProductCode
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            [DispId(1745027075)]
            get;
        }
        
        /// <summary>
        /// Gibt ein AnswerWizard-Objekt zurück, das den Link zum Office-Assistenten kapselt
        /// </summary>
        [DispId(1745027074)]
        AnswerWizard AnswerWizard
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1745027074)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
        
        /// <summary>
        /// Gibt an, ob die Funktion installiert ist oder beim ersten Aufruf bei Bedarf installiert wird; bevor die Funktion verwendet wird, muss das Add-In-Objekt bzw. das Objekt, das die Funktion darstellt, ausgelesen oder abgerufen werden
        /// </summary>
        [DispId(1745027073)]
        MsoFeatureInstall FeatureInstall
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1745027073)]
            [return: MarshalAs(UnmanagedType.I4)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1745027073)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.I4)]
            set;
        }
        
        /// <summary>
        /// Gibt ein Objekt zurück, das den aktuell aktiven Microsoft Outlook-Fensteranzeigemodus (Explorer oder Inspector) darstellt
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809366)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object ActiveWindow();
        
        /// <summary>
        /// Kopiert eine Datei (z. B. eine Outlook-Vorlagendatei (.oft))
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809367)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object CopyFile([In()] [MarshalAs(UnmanagedType.BStr)] string FilePath, [In()] [MarshalAs(UnmanagedType.BStr)] string DestFolderPath);
        
        /// <summary>
        /// Erstellt eine Search-Anfrage
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809368)]
        [return: MarshalAs(UnmanagedType.Interface)]
        Search AdvancedSearch([In()] [MarshalAs(UnmanagedType.BStr)] string Scope, [In()] [Optional()] [MarshalAs(UnmanagedType.Struct)] object Filter, [In()] [Optional()] [MarshalAs(UnmanagedType.Struct)] object SearchSubFolders, [In()] [Optional()] [MarshalAs(UnmanagedType.Struct)] object Tag);
        
        /// <summary>
        /// Gibt den Status einer Suche zurück (Synchron bedeutet abgeschlossen, asynchron bedeutet in Bearbeitung)
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809369)]
        bool IsSearchSynchronous([In()] [MarshalAs(UnmanagedType.BStr)] string LookInFolders);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809370)]
        void GetNewNickNames([In()] [MarshalAs(UnmanagedType.Struct)] object pvar);
        
        /// <summary>
        /// Gibt ein Reminders-Objekt zurück, das die derzeit aktiven Erinnerungen in Microsoft Outlook darstellt
        /// </summary>
        [DispId(1745027072)]
        Reminders Reminders
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1745027072)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809374)]
        [return: MarshalAs(UnmanagedType.Interface)]
        Items MyItems();
        
        /// <summary>
        /// Gets or sets the location of the file to which logging is written.
        /// </summary>
        [DispId(1745027103)]
        string LogLocation
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1745027103)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1745027103)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        
        /// <summary>
        /// Gets or sets the log size.
        /// </summary>
        [DispId(1745027104)]
        int LogSize
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1745027104)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1745027104)]
            [param: In()]
            set;
        }
    }
}
