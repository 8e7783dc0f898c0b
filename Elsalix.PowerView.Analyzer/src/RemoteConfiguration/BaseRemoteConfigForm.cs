/*
 * Base Windows Forms window for editing a remote instrument configuration of type T. It keeps the
 * current data object under a lock, tracks the file it came from and whether it has unsaved edits,
 * and shows both in the caption. New, Open, closing the window and saving all pass through
 * ShouldCancelRewrite or Save, which read and write T through XmlHelper serialization. The form
 * also owns a port built from the current connection settings; Port is set only by CreatePort,
 * which OpenPort and ClosePort rely on. A second class adapts an instrument-name validator to a
 * DevExpress validation rule.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using Elsalix.PowerView.Common;
using Elsalix.PowerView.Connections;
using Elsalix.PowerView.Presentation;

namespace Elsalix.PowerView.Analyzer.RemoteConfiguration
{
  /// <summary>
  /// The new() constraint lets New() build an empty configuration without knowing the concrete
  /// type.
  /// </summary>
  public class BaseRemoteConfigForm<T> : PowerViewBaseForm
    where T : new()
  {
    /// <summary>
    /// Protected so a derived override of SwapCurrentDataInstance can guard its own state with the
    /// same lock that CurrentData already holds.
    /// </summary>
    protected readonly object _remoteDataLock = new object();

    /// <summary>
    /// Volatile so a write on one thread is seen on another without taking a lock.
    /// </summary>
    private volatile bool _closing;
    private volatile bool _working;

    private readonly List<BindingDataSource> _bindings = new List<BindingDataSource>();

    private bool _formDirty;

    private T _remoteData;

    /// <summary>
    /// Called by the CurrentData setter while _remoteDataLock is held; the nested lock in
    /// SwapCurrentDataDirectly is re-entered by the same thread, so it does not block.
    /// </summary>
    protected virtual void SwapCurrentDataInstance( T data ) => SwapCurrentDataDirectly( data );

    /// <summary>
    /// Yields nothing, so forms that don't override it add no bindings.
    /// </summary>
    protected virtual IEnumerable<BindingDataSource> CreateBindings() { yield break; }

    protected bool Closing
    {
      get { return _closing; }
      set { _closing = value; }
    }

    public bool Working
    {
      get { return _working; }
      set { _working = value; }
    }

    public bool CancelRequest { get; set; }
    public bool CommError { get; set; }

    public bool FormDirty
    {
      get { return _formDirty; }
      set
      {
        // The caption is rebuilt only when the flag actually changes.
        if( _formDirty != value )
        {
          _formDirty = value;
          SetFormCaption();
        }
      }
    }

    protected PortWrapper Port { get; private set; }

    /// <summary>
    /// On failure the exception is logged and written to the text box, and Port keeps its previous
    /// value, which is null on the first call.
    /// </summary>
    protected void CreatePort()
    {
      try
      {
        var communicationParameters = new CommParametersFactory( SettingsHelper<ViewOptions>.Current.Connection.ConnectionType ).CreateCommunicationParameters();
        Port = new PortWrapperFactory( communicationParameters ).CreatePortWrapper();
        AttachHandlers();
      }
      catch( Exception ex )
      {
        Log.WriteException( this, "Could not establish connection", ex );
        ShowError( ex );
      }
    }

    protected virtual void AppendTextBox( string msg )
    {
      // The associated text box is implemented in the derived form class,
      // so here it is empty and can still be called from the base class.
    }

    /// <summary>
    /// The text goes to the log text box and also to a modal warning box that blocks until
    /// dismissed.
    /// </summary>
    protected virtual void ShowMessage( string title, string message )
    {
      AppendTextBox( "\r\n" + title + "\r\n" + message + "\r\n" );

      MessageBox.Show( message, title, MessageBoxButtons.OK, MessageBoxIcon.Warning );
    }

    private void ShowError( Exception ex ) => ShowError( Localization.GetCommErrorInfo( ex ) );

    private void ShowError( LocalizedErrorInfo localizedErrorInfo )
    {
      AppendTextBox( "\r\n" + Localization.ErrorFollowing + localizedErrorInfo.Description + "\r\n " + Localization.GetString( "Troubleshooting" ) + ": " + localizedErrorInfo.TroubleshootingMsg + "\r\n " + Localization.GetString( "AdditionalInfo" ) + ": " + localizedErrorInfo.AdditionalInfo + "\r\n\r\n" );
    }

    protected void ShowError( string msg )
    {
      AppendTextBox( "\r\n" + Localization.ErrorFollowing + msg + "\r\n" );
    }

    private void AttachHandlers() => Port.CommunicationError += _port_CommunicationError;

    private void _port_CommunicationError( object sender, InstrumentCommErrorEventArgs e )
    {
      AppendTextBox( Localization.CommErrorConnectionError + " (" + e.ActualErrorType.ToString() + ")" );
    }

    /// <summary>
    /// When there are unsaved edits and the user picks Cancel, or picks Yes but the save fails,
    /// closing is cancelled and Closing stays false.
    /// </summary>
    protected override void OnFormClosing( FormClosingEventArgs args )
    {
      base.OnFormClosing( args );
      if( ShouldCancelRewrite() )
      {
        args.Cancel = true;
        return;
      }

      Closing = true;
    }

    /// <summary>
    /// Returns false both when opening throws and when the port opens but is not ready; in the
    /// second case the connection settings are offered.
    /// </summary>
    protected bool OpenPort()
    {
      try
      {
        Port.Open();
        if( !Port.ReadyToSendReceive )
        {
          Log.WriteLine( this, "Could not open" );
          ShowSettings();
          return false;
        }
        return true;
      }
      catch( Exception ex )
      {
        Log.WriteException( this, "Could not establish connection", ex );
        ShowError( ex );
        return false;
      }
    }

    private void ShowSettings()
    {
      // May run off the UI thread; BeginInvoke reposts the call to the UI thread and returns at
      // once without waiting.
      if( InvokeRequired )
      {
        BeginInvoke( new System.Action( ShowSettings ) );
        return;
      }

      if( SettingsHelper<ViewOptions>.Current.Connection.ConnectionType != ConnectionType.SocketDevice )
      {
        using var settings = new MainSettings();
        settings.ShowDialog( this );
      }

      // The type is read again after the dialog, so a user who switches to a socket connection in
      // the dialog also gets the socket restarted.
      if( SettingsHelper<ViewOptions>.Current.Connection.ConnectionType == ConnectionType.SocketDevice )
        MDIParentForm.MainForm.RestartSocket();
    }

    protected void ClosePort()
    {
      // Port must derive from AsyncProcessor or this cast throws InvalidCastException.
      Port.Close();
      ( (AsyncProcessor)Port ).Standby();
    }

    public T CurrentData
    {
      get
      {
        lock( _remoteDataLock ) return _remoteData;
      }
      private set
      {
        lock( _remoteDataLock ) SwapCurrentDataInstance( value );
      }
    }

    protected void SwapCurrentDataDirectly( T newData )
    {
      lock( _remoteDataLock ) _remoteData = newData;
    }

    protected virtual void RemoveExistingBindings()
    {
      // The early return leaves the list untouched when nothing was bound.
      if( _bindings.Count == 0 ) return;

      foreach( var b in _bindings )
        b.Clear();

      _bindings.Clear();
    }

    /// <summary>
    /// Appends without clearing, so earlier bindings stay unless RemoveExistingBindings ran first.
    /// </summary>
    protected void AddNewBindings() => _bindings.AddRange( CreateBindings() );

    protected string CurrentFilename
    {
      get => _currentFilename;
      set
      {
        // Null is stored as an empty string, which the caption and Save treat as "no file yet".
        _currentFilename = value ?? "";
        SetFormCaption();
      }
    }

    private void SetFormCaption()
    {
      if( InvokeRequired )
      {
        BeginInvoke( new System.Action( SetFormCaption ) );
        return;
      }

      var txt = string.IsNullOrEmpty( _currentFilename )
        ? Localization.GetString( "RemConfUnsavedFilename" )
        : Path.GetFileName( _currentFilename );
      var dirty = FormDirty ? " *" : "";

      Text = $"{Localization.GetString( "InstConfig" )} - [{txt}]{dirty}";
    }

    private string _currentFilename = "";

    /// <summary>
    /// Returns true when the caller should abort: on Cancel, or on Yes with a failed save. No
    /// discards the edits and returns false.
    /// </summary>
    protected bool ShouldCancelRewrite()
    {
      if( !FormDirty ) return false;

      var result = MessageBox.Show( Localization.GetString( "RemConfUnsavedChangesMessage" ), Localization.GetString( "RemConfUnsavedChangesTitle" ), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning );

      if( result == DialogResult.Cancel ) return true;

      return result == DialogResult.Yes && !Save();
    }

    protected bool Save()
    {
      if( !string.IsNullOrEmpty( _currentFilename ) ) return Save( _currentFilename );

      return SaveAs();
    }

    protected bool SaveAs()
    {
      using var sd = new SaveFileDialog();

      // The default file name is the localized base name plus the extension, e.g. "name.ext".
      var g = ConfigFileExtension;
      sd.Filter = ConfigFileExtensionFilters;
      sd.DefaultExt = g;
      sd.FileName = $"{Localization.GetString( "RemConfFileDefaultName" )}.{g}";
      if( sd.ShowDialog() != DialogResult.OK ) return false;

      return Save( sd.FileName );
    }

    protected void Open( string filename )
    {
      try
      {
        // Deserializing comes first, so a failed read leaves the filename and data unchanged;
        // FormDirty is not touched here.
        var data = XmlHelper<T>.Deserialize( filename );
        CurrentFilename = filename;
        CurrentData = data;
      }
      catch( Exception ex )
      {
        Log.WriteException( this, ex );
        MessageBox.Show( Localization.GetAndFormat( "ErrorOpeningConfigMessage", VendorInfo.AppNameShort ), Localization.GetString( "ErrorOpeningConfigTitle" ), MessageBoxButtons.OK, MessageBoxIcon.Error );
      }
    }

    protected bool Save( string filename )
    {
      try
      {
        // Only a successful write records the filename and clears the dirty mark; on failure the
        // user is told and false lets callers abort.
        XmlHelper<T>.Serialize( CurrentData, filename );
        CurrentFilename = filename;
        FormDirty = false;

        return true;
      }
      catch( Exception ex )
      {
        Log.WriteException( this, ex );
        MessageBox.Show( Localization.GetString( "ErrorSavingConfigMessage" ), Localization.GetString( "ErrorSavingConfigTitle" ), MessageBoxButtons.OK, MessageBoxIcon.Error );

        return false;
      }
    }

    protected void New()
    {
      if( ShouldCancelRewrite() ) return;

      // The filename is cleared, so the next Save goes through the Save As dialog.
      var data = new T();

      CurrentFilename = "";
      CurrentData = data;
    }

    protected void Open()
    {
      // Returns quietly if the user keeps unsaved edits or dismisses the file dialog.
      if( ShouldCancelRewrite() ) return;
      using var od = new OpenFileDialog();

      var g = ConfigFileExtension;
      od.Filter = ConfigFileExtensionFilters;
      od.DefaultExt = g;
      if( od.ShowDialog() != DialogResult.OK ) return;

      Open( od.FileName );
    }

    /// <summary>
    /// Virtual so derived forms can use their own extension and filters for both dialogs.
    /// </summary>
    protected virtual string ConfigFileExtension => Localization.GetString( "RemConfFileExtension" );

    protected virtual string ConfigFileExtensionFilters =>
      $"{Localization.RemoteConfigExtensionFilters}{Localization.AndAlsoAllFilesExtensionFilters}";
  }

  internal class CustomerNameValidationRule : DevExpress.XtraEditors.DXErrorProvider.ValidationRule
  {
    private readonly IInstrumentNameValidator _nameChecker;

    public CustomerNameValidationRule( IInstrumentNameValidator nameChecker )
    {
      _nameChecker = nameChecker;
      ErrorType = DevExpress.XtraEditors.DXErrorProvider.ErrorType.Critical;
      ErrorText = Localization.GetString( "InvalidInstrumentName" );
    }

    /// <summary>
    /// A null value is passed to the validator as an empty string, since Convert.ToString returns
    /// string.Empty for a null object.
    /// </summary>
    public override bool Validate( Control control, object value ) => _nameChecker.IsValid( Convert.ToString( value ) );
  }
}
