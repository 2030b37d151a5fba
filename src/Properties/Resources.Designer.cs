namespace SoftkeysWM.Properties {
    using System.Resources;
    using System.ComponentModel;
    
	internal class Resources {
        
        private static ResourceManager _resMgr;
        
        private static global::System.Globalization.CultureInfo _resCulture;
        
        internal Resources() {
        }

		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]	
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((_resMgr == null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager(@"SoftkeysWM.Properties.Resources", typeof(Resources).Assembly);
                    _resMgr = temp;
                }
                return _resMgr;
            }
        }

		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]	
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return _resCulture;
            }
            set {
                _resCulture = value;
            }
        }
    }
}
