/*
 * Shows a window where the player types a server IP and port. The fields are pre-filled from
 * values saved in PlayerPrefs, or else from the configured server address. The constructor maps
 * the prefab's child objects to logic elements, and InitializeLogicClass then wires the connect
 * button and fills the fields. On connect, the two fields are joined as "ip:port" and passed to
 * the callback given at construction. The window is then hidden and both parts are saved for the
 * next run.
 */
using System;
using UnityEngine;

using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.Eventhandling;

using RENSAREN.Client.Interfaces.Configuration;
using RENSAREN.Client.Interfaces.UserInterface;

namespace RENSAREN.Client.UserInterface.IpInputGui
{
  public class IpInputGuiLogic : AParsedUserInterfaceBase, IUserInterfaceElement, IDisposable
  {
    /// <summary>
    /// PlayerPrefs keys; whatever was last confirmed under them takes priority over the configured
    /// address.
    /// </summary>
    private const string SERVER_IP_KEY = "ServerIp";
    private const string SERVER_PORT_KEY = "ServerPort";


    /// <summary>
    /// Must be non-null before InitializeLogicClass runs, since that method reads ServerAddress
    /// from it.
    /// </summary>
    private readonly BaseConfiguration mConfig;
    private readonly Action<string> mFinishedAction;

    private ILogicPanel mIpInputGui;
    public ILogicPanel IpInputGui { get { return mIpInputGui; } private set { mIpInputGui = value; } }

    private ILogicSprite mBackgroundBorder;
    public ILogicSprite BackgroundBorder { get { return mBackgroundBorder; } private set { mBackgroundBorder = value; } }

    private ILogicSprite mBackgroundTile;
    public ILogicSprite BackgroundTile { get { return mBackgroundTile; } private set { mBackgroundTile = value; } }

    private ILogicButton mConnectButton;
    public ILogicButton ConnectButton { get { return mConnectButton; } private set { mConnectButton = value; } }

    private ILogicInput mIpInput;
    public ILogicInput IpInput { get { return mIpInput; } private set { mIpInput = value; } }

    private ILogicInput mPortInput;
    public ILogicInput PortInput { get { return mPortInput; } private set { mPortInput = value; } }

    private ILogicLabel mIpLabel;
    public ILogicLabel IpLabel { get { return mIpLabel; } private set { mIpLabel = value; } }

    private ILogicLabel mPortLabel;
    public ILogicLabel PortLabel { get { return mPortLabel; } private set { mPortLabel = value; } }


    public IpInputGuiLogic(AssetBundle source)
      : base("GUI/Prefabs/IpInputGui", source)
    {
      CreateLogicInstances();
    }

    /// <summary>
    /// Builds one logic element per prefab object, each addressed by its path. The root panel is
    /// itself put into LogicElementList, and each of the seven others is both listed and registered
    /// as a child of that panel.
    /// </summary>
    private void CreateLogicInstances()
    {
      LogicElementList = new System.Collections.Generic.List<ILogicElement>();
      IpInputGui = new LogicPanel(null, "/IpInputGui");
      LogicElementList.Add(IpInputGui);

      BackgroundBorder = new LogicSprite(IpInputGui, "/IpInputGui/BackgroundBorder");
      LogicElementList.Add(BackgroundBorder);
      IpInputGui.Children.Add(BackgroundBorder);

      BackgroundTile = new LogicSprite(IpInputGui, "/IpInputGui/BackgroundTile");
      LogicElementList.Add(BackgroundTile);
      IpInputGui.Children.Add(BackgroundTile);

      ConnectButton = new LogicButton(IpInputGui, "/IpInputGui/ConnectButton");
      LogicElementList.Add(ConnectButton);
      IpInputGui.Children.Add(ConnectButton);

      IpInput = new LogicInput(IpInputGui, "/IpInputGui/IpInput");
      LogicElementList.Add(IpInput);
      IpInputGui.Children.Add(IpInput);

      PortInput = new LogicInput(IpInputGui, "/IpInputGui/PortInput");
      LogicElementList.Add(PortInput);
      IpInputGui.Children.Add(PortInput);

      IpLabel = new LogicLabel(IpInputGui, "/IpInputGui/IpLabel");
      LogicElementList.Add(IpLabel);
      IpInputGui.Children.Add(IpLabel);

      PortLabel = new LogicLabel(IpInputGui, "/IpInputGui/PortLabel");
      LogicElementList.Add(PortLabel);
      IpInputGui.Children.Add(PortLabel);
    }

    /// <summary>
    /// Chains to the AssetBundle constructor with null, so the element tree is built first and the
    /// config and callback are stored afterwards.
    /// </summary>
    public IpInputGuiLogic(BaseConfiguration config, Action<string> finishedAction)
      : this(null)
    {
      mConfig = config;
      mFinishedAction = finishedAction;
    }

    protected override void InitializeLogicClass()
    {
      ConnectButton.OnClick += OnRequestConnect;

      var split = mConfig.ServerAddress.Split(':');
      // GetString returns an empty string for a missing key, which the checks below treat as
      // nothing saved.
      var loadedIp = PlayerPrefs.GetString(SERVER_IP_KEY);
      var loadedPort = PlayerPrefs.GetString(SERVER_PORT_KEY);

      IpInput.Text = !string.IsNullOrEmpty(loadedIp) ? loadedIp : split[0];
      PortInput.Text = !string.IsNullOrEmpty(loadedPort) ? loadedPort : split[1];
    }

    private void OnRequestConnect(ILogicElement logicelement, MouseActionEventArgs mouseactioneventargs)
    {
      // With no callback, the click does nothing: nothing is hidden and nothing is saved.
      if (mFinishedAction == null)
        return;

      var serverAddress = String.Format("{0}:{1}", IpInput.Text, PortInput.Text);
      mFinishedAction(serverAddress);

      Hide();

      // Saved only after the callback has run, so the next fill shows exactly what was last sent.
      PlayerPrefs.SetString(SERVER_IP_KEY, IpInput.Text);
      PlayerPrefs.SetString(SERVER_PORT_KEY, PortInput.Text);
    }

    /// <summary>
    /// Lock and Restore only hide and show the window; the fields and handler stay as they are.
    /// </summary>
    public void Lock()
    {
      Hide();
    }

    public void Restore()
    {
      Show();
    }
  }
}
