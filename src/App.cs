/// <summary>
/// Sets up the launcher's game and Minecraft folders, which can be overridden by command-line
/// flags, and lets only one instance run for each --capture value by holding a named mutex until
/// the window closes. Before opening the WPF window it removes a leftover .ancien copy of the
/// executable. Fichier describes one game file by relative path, size and SHA-512; it checks the
/// local copy and downloads it again when needed, then checks it once more.
/// </summary>
static class App {
    public const string BASE = "https://launcher.example/bev/";
    public static string Jeu = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData), ".bourg-en-vrac");
    public static string Minecraft = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData), ".minecraft");
    public static string Version {
        get {
            var v = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;
            return v.Major + "." + v.Minor + "." + v.Build;
        }
    }
    [System.STAThread]
    static void Main(string[] args) {
        // par défaut .NET négocie encore TLS 1.0 : trop vieux pour beaucoup de
        // serveurs aujourd'hui — on force la 1.2
        System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;
        // The i + 1 bound means a flag needs a value after it; a trailing "--jeu" is ignored, and
        // the last occurrence of a flag wins.
        for (int i = 0; i + 1 < args.Length; i++) {
            if (args[i] == "--jeu") Jeu = args[i + 1];
            if (args[i] == "--minecraft") Minecraft = args[i + 1];
        }
        string capture = null;
        bool panneau = System.Linq.Enumerable.Contains(args, "--panneau");
        for (int i = 0; i + 1 < args.Length; i++) if (args[i] == "--capture") capture = args[i + 1];
        // une instance à la fois
        bool ici;
        // With no capture the name has no suffix, so each distinct capture value gets its own
        // single instance.
        var mutex = new System.Threading.Mutex(true, "BourgEnVracLauncher" + (capture ?? ""), out ici);
        if (!ici) return;
        try {
            // un .ancien laissé par une mise à jour
            string moi = App.Moi() + ".ancien";
            if (System.IO.File.Exists(moi)) System.IO.File.Delete(moi);
        } catch { }
        var app = new System.Windows.Application();
        app.Run(new Fenetre(capture, panneau).W);
        // le mutex vit pour toute l'appli, jusqu'à sa fermeture
        System.GC.KeepAlive(mutex);
    }
    public static string Moi() { return System.Reflection.Assembly.GetExecutingAssembly().Location; }
    public static System.IO.Stream Ressource(string nom) {
        return System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(nom);
    }
    public static string Texte(string nom) {
        // GetManifestResourceStream returns null for an unknown name, which makes the StreamReader
        // throw.
        using (var r = new System.IO.StreamReader(Ressource(nom), System.Text.Encoding.UTF8)) return r.ReadToEnd();
    }
}
class Fichier {
    public string Chemin, Url, Sha512;
    public long Taille;
    public bool AJour() {
        string chemin = System.IO.Path.Combine(App.Jeu, Chemin);
        // The size check comes first, so a file that can't match is never hashed.
        if (!System.IO.File.Exists(chemin) || new System.IO.FileInfo(chemin).Length != Taille) return false;
        using (var f = System.IO.File.OpenRead(chemin)) using (var sha = System.Security.Cryptography.SHA512.Create())
            return System.BitConverter.ToString(sha.ComputeHash(f)).Replace("-", "").Equals(Sha512, System.StringComparison.OrdinalIgnoreCase);
    }
    public async System.Threading.Tasks.Task Telecharger(System.Net.WebClient web) {
        string chemin = System.IO.Path.Combine(App.Jeu, Chemin);
        System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(chemin));
        await web.DownloadFileTaskAsync(Url, chemin);
        // Rechecks after the download; a bad file stays on disk and the caller gets the exception.
        if (!AJour()) throw new System.IO.InvalidDataException(Chemin + " : reçu incorrect");
    }
}
