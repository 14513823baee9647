namespace Win7LogonBackgroundChanger {
    /// <summary>
    ///   Une classe de ressource fortement typée destinée, entre autres, à la consultation des chaînes localisées.
    /// </summary>
    // Cette classe a été générée automatiquement par la classe StronglyTypedResourceBuilder
    // à l'aide d'un outil, tel que ResGen ou Visual Studio.
    // Pour ajouter ou supprimer un membre, modifiez votre fichier .ResX, puis réexécutez ResGen
    // avec l'option /str ou régénérez votre projet VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class UI {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal UI() {
        }
        
        /// <summary>
        ///   Retourne l'instance de ResourceManager mise en cache utilisée par cette classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Win7LogonBackgroundChanger.UI", typeof(UI).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Remplace la propriété CurrentUICulture du thread actuel pour toutes
        ///   les recherches de ressources à l'aide de cette classe de ressource fortement typée.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string about {
            get {
                return ResourceManager.GetString("about", resourceCulture);
            }
        }
        
        internal static string about2 {
            get {
                return ResourceManager.GetString("about2", resourceCulture);
            }
        }
        
        internal static string adminMessage {
            get {
                return ResourceManager.GetString("adminMessage", resourceCulture);
            }
        }
        
        internal static string apply {
            get {
                return ResourceManager.GetString("apply", resourceCulture);
            }
        }
        
        internal static string chooseFolder {
            get {
                return ResourceManager.GetString("chooseFolder", resourceCulture);
            }
        }
        
        internal static string choosePicture {
            get {
                return ResourceManager.GetString("choosePicture", resourceCulture);
            }
        }
        
        internal static string currentFolder {
            get {
                return ResourceManager.GetString("currentFolder", resourceCulture);
            }
        }
        
        internal static string darkShadow {
            get {
                return ResourceManager.GetString("darkShadow", resourceCulture);
            }
        }
        
        internal static string defaultWallpaper {
            get {
                return ResourceManager.GetString("defaultWallpaper", resourceCulture);
            }
        }
        
        internal static string defaultWpRestored {
            get {
                return ResourceManager.GetString("defaultWpRestored", resourceCulture);
            }
        }
        
        internal static string disableChangeMessage {
            get {
                return ResourceManager.GetString("disableChangeMessage", resourceCulture);
            }
        }
        
        internal static string error {
            get {
                return ResourceManager.GetString("error", resourceCulture);
            }
        }
        
        internal static string fullscreen {
            get {
                return ResourceManager.GetString("fullscreen", resourceCulture);
            }
        }
        
        internal static string information {
            get {
                return ResourceManager.GetString("information", resourceCulture);
            }
        }
        
        internal static string lightShadow {
            get {
                return ResourceManager.GetString("lightShadow", resourceCulture);
            }
        }
        
        internal static string no {
            get {
                return ResourceManager.GetString("no", resourceCulture);
            }
        }
        
        internal static string noShadow {
            get {
                return ResourceManager.GetString("noShadow", resourceCulture);
            }
        }
        
        internal static string operationCanceled {
            get {
                return ResourceManager.GetString("operationCanceled", resourceCulture);
            }
        }
        
        internal static string options {
            get {
                return ResourceManager.GetString("options", resourceCulture);
            }
        }
        
        internal static string parentFolder {
            get {
                return ResourceManager.GetString("parentFolder", resourceCulture);
            }
        }
        
        internal static string pleaseWait {
            get {
                return ResourceManager.GetString("pleaseWait", resourceCulture);
            }
        }
        
        internal static string removeRights {
            get {
                return ResourceManager.GetString("removeRights", resourceCulture);
            }
        }
        
        internal static string resetDefaultFolder {
            get {
                return ResourceManager.GetString("resetDefaultFolder", resourceCulture);
            }
        }
        
        internal static string shadowText {
            get {
                return ResourceManager.GetString("shadowText", resourceCulture);
            }
        }
        
        internal static string showTaskbar {
            get {
                return ResourceManager.GetString("showTaskbar", resourceCulture);
            }
        }
        
        internal static string updateAvailable {
            get {
                return ResourceManager.GetString("updateAvailable", resourceCulture);
            }
        }
        
        internal static string updateMessage {
            get {
                return ResourceManager.GetString("updateMessage", resourceCulture);
            }
        }
        
        internal static string waitMessage {
            get {
                return ResourceManager.GetString("waitMessage", resourceCulture);
            }
        }
        
        internal static string windows7only {
            get {
                return ResourceManager.GetString("windows7only", resourceCulture);
            }
        }
        
        internal static string yes {
            get {
                return ResourceManager.GetString("yes", resourceCulture);
            }
        }
    }
}
