/// <summary>
/// Checks Fichier against a fresh temporary game folder: AJour is false before the download, the
/// content lands at Chemin under App.Jeu, a changed Taille makes AJour false again, and a wrong
/// Sha512 makes Telecharger throw.
/// </summary>
public class FichierTests {
    [Xunit.Fact]
    public async System.Threading.Tasks.Task TelechargerMetLeJeuAJour() {
        App.Jeu = System.IO.Path.GetTempPath() + System.Guid.NewGuid();
        string source = System.IO.Path.GetTempFileName();
        System.IO.File.WriteAllText(source, "abc");
        // A file URI lets WebClient read the local source, so no server is needed.
        var f = new Fichier { Chemin = "mods/a.jar", Url = new System.Uri(source).AbsoluteUri, Taille = 3,
            Sha512 = "ddaf35a193617abacc417349ae20413112e6fa4e89a97ea20a9eeee64b55d39a2192992a274fc1a836ba3c23a3feebbd454d4423643ce80e2a9ac94fa54ca49f" };
        var web = new System.Net.WebClient();
        Xunit.Assert.False(f.AJour());
        await f.Telecharger(web);
        Xunit.Assert.Equal("abc", System.IO.File.ReadAllText(App.Jeu + "/mods/a.jar"));
        f.Taille = 4;
        Xunit.Assert.False(f.AJour());
        f.Taille = 3;
        f.Sha512 = "00";
        await Xunit.Assert.ThrowsAsync<System.IO.InvalidDataException>(() => f.Telecharger(web));
    }
}
