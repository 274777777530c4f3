/*
 * Lets the user edit a proxy host and port and apply them to the web request factory. The fields
 * start at the values below, and nothing changes until Enable proxy is clicked.
 */
namespace RENSAREN.Client.Debugging.Modules
{
    using System.Globalization;

    using Dalvevio.UnityWeb;

    using UnityEngine;

    public class DebugProxyModule : IDebugMenuModule
    {
        private readonly UniWebRequestFactory mFactory;

        private string mProxyUrl = "localhost";
        private int mProxyPort = 8888;

        public DebugProxyModule(UniWebRequestFactory factory)
        {
            this.mFactory = factory;
        }

        public void Start()
        {
        }

        public void Update()
        {
        }

        public void OnWindowGui()
        {
            GUILayout.BeginVertical("box");
            this.mProxyUrl = GUILayout.TextField(this.mProxyUrl);
            // If the port text does not parse, TryParse sets mProxyPort to 0, so the field then
            // shows 0.
            int.TryParse(GUILayout.TextField(this.mProxyPort.ToString(CultureInfo.InvariantCulture)), out this.mProxyPort);
            if (GUILayout.Button("Enable proxy"))
            {
                this.EnableProxy();
            }

            GUILayout.EndVertical();
        }

        public void OnOpen()
        {
        }

        private void EnableProxy()
        {
            this.mFactory.SetProxy(this.mProxyUrl, this.mProxyPort);
        }
    }
}
