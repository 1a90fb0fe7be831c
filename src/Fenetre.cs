// La fenêtre que Main lance : elle met le jeu à jour, ou se capture en PNG.
class Fenetre {
    /// <summary>
    /// Parsed before the constructor body runs, which then expects elements named etat and panneau
    /// in it.
    /// </summary>
    public System.Windows.Window W = (System.Windows.Window)System.Windows.Markup.XamlReader.Parse(App.Texte("Fenetre.xaml"));
    System.Windows.Controls.TextBlock etat;
    public Fenetre(string capture, bool panneau) {
        W.Title = "Lanceur " + App.Version;
        etat = (System.Windows.Controls.TextBlock)W.FindName("etat");
        var p = (System.Windows.Controls.TextBlock)W.FindName("panneau");
        p.Text = "Jeu : " + App.Jeu + "\nMinecraft : " + App.Minecraft;
        // Shown only on request; otherwise the panel keeps the visibility the XAML gives it.
        if (panneau) p.Visibility = System.Windows.Visibility.Visible;
        // une capture ne télécharge rien
        if (capture != null) W.ContentRendered += (s, e) => Capturer(capture);
        else W.Loaded += MettreAJour;
    }
    void Capturer(string png) {
        // Called after ContentRendered so ActualWidth and ActualHeight are set; at 96 DPI one unit
        // is one pixel, so a 400 by 300 window gives a 400 by 300 PNG.
        var image = new System.Windows.Media.Imaging.RenderTargetBitmap((int)W.ActualWidth, (int)W.ActualHeight, 96, 96, System.Windows.Media.PixelFormats.Pbgra32);
        image.Render(W);
        var e = new System.Windows.Media.Imaging.PngBitmapEncoder();
        e.Frames.Add(System.Windows.Media.Imaging.BitmapFrame.Create(image));
        using (var f = System.IO.File.Create(png)) e.Save(f);
        W.Close();
    }
    async void MettreAJour(object s, System.Windows.RoutedEventArgs e) {
        try {
            // Relative names such as fichiers.json resolve against App.BASE; the same client then
            // serves each file.
            var web = new System.Net.WebClient { BaseAddress = App.BASE };
            string liste = await web.DownloadStringTaskAsync("fichiers.json");
            foreach (var f in new System.Web.Script.Serialization.JavaScriptSerializer().Deserialize<Fichier[]>(liste)) {
                if (f.AJour()) continue;
                etat.Text = f.Chemin;
                await f.Telecharger(web);
            }
            // Reached only if no step threw; any failure stops the loop and shows the exception
            // message instead.
            etat.Text = "Jeu à jour";
        } catch (System.Exception x) { etat.Text = x.Message; }
    }
}
