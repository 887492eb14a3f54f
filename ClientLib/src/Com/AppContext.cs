using Caliburn.Micro;
using ConnProxy;
using Dto;

namespace MySchedular.Com
{
    /// <summary>
    /// The client's shared state. The connection and the local config are held by EventDispatcher,
    /// which sends every event through them.
    /// </summary>
    public class AppContext
    {
        private static AppContext instance = null;

        private AppContext() { }

        public static AppContext Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new AppContext();
                }
                return instance;
            }
        }

        public IWindowManager windowManager { get; set; }

        public bool IsClient { get; set; }

        public LocalCfg localCfg
        {
            get { return EventDispatcher.Instance.LocalCfg; }
            set { EventDispatcher.Instance.LocalCfg = value; }
        }

        public MyClientProxy connProxy
        {
            get { return EventDispatcher.Instance.Proxy; }
            set { EventDispatcher.Instance.Proxy = value; }
        }

        /// <summary>The branch of the signed-in account.</summary>
        public VenderCfgDto HomeVenderCfg { get; set; }

        public AppCfgDto appCfg { get; set; }

        public OtherCfg otherCfg { get; set; }
    }
}
