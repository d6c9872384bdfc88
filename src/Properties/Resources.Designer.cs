namespace NORTATRO.PELDEZA.Client.Login.Properties {
    
    
    /// <summary>
    ///   强类型资源类，用于查找本地化的字符串等。
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan = new global::System.Resources.ResourceManager("NORTATRO.PELDEZA.Client.Login.Properties.Resources", typeof(Resources).Assembly);
        
        /// <summary>
        ///   登录窗口背景图。
        /// </summary>
        internal static global::System.Drawing.Bitmap 前景图 {
            get {
                return ((global::System.Drawing.Bitmap)(resourceMan.GetObject("前景图")));
            }
        }
        
        /// <summary>
        ///   登录窗口背景图（皮肤 3）。
        /// </summary>
        internal static global::System.Drawing.Bitmap 前景图2 {
            get {
                return ((global::System.Drawing.Bitmap)(resourceMan.GetObject("前景图2")));
            }
        }
    }
}
