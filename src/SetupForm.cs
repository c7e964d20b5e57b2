/*
 * Drives a borderless eight-page setup wizard that collects agreement to three documents, an
 * install folder and two options, then runs an Engine on a background thread and shows its
 * progress. The step field picks the visible page, and Go, UpdateButtons and the side-panel
 * painter all read it; running, failed and finished decide which buttons show. StartInstall copies
 * the folder and shortcut choice and hands them to Engine.Run. Each progress callback comes back
 * to the UI thread through Post, where percent and stage drive the bar and the five stage labels.
 * Done takes Run's result: null moves to the Finish page, and any other string stays on the
 * Installing page as an error with a retry.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;

/// <summary>
/// All page content is built once in the constructor; navigation later only toggles panel
/// visibility and rewrites the few texts that depend on state.
/// </summary>
class SetupForm : Form
{
    /// <summary>
    /// Page indexes. They must match the order of the pages array and StepNames.
    /// </summary>
    const int Welcome = 0, Licence = 1, Terms = 2, Privacy = 3, LocationPg = 4, Summary = 5, Installing = 6, Finish = 7;
    /// <summary>
    /// Palette shared by every page, the painted side panel and the progress bar; Err and Ok also
    /// act as state colours for the free-space line, the stage list and the bar fill after a
    /// failure.
    /// </summary>
    static readonly Color Bg = ColorTranslator.FromHtml("#0E1220"),
        Side = ColorTranslator.FromHtml("#0A0D18"),
        Card = ColorTranslator.FromHtml("#161B2E"),
        Accent = ColorTranslator.FromHtml("#8B5CF6"),
        Fg = ColorTranslator.FromHtml("#E8EAF2"),
        Muted = ColorTranslator.FromHtml("#9AA3BC"),
        Err = ColorTranslator.FromHtml("#F87171"),
        Ok = ColorTranslator.FromHtml("#34D399");

    /// <summary>
    /// One entry per page, indexed by the page constants; PaintSide draws one numbered row per
    /// entry, so this length sets how many rows the side list has.
    /// </summary>
    static readonly string[] StepNames = { "Dobrodošli", "Licenčna pogodba", "Pogoji uporabe", "Zasebnost", "Mesto namestitve", "Povzetek", "Nameščanje", "Konec" };
    /// <summary>
    /// Labels for the install stages; their order matches stageLabels and the stage index that
    /// StartInstall derives from each progress percent.
    /// </summary>
    static readonly string[] StageNames = { "Povezava s strežnikom", "Prenos paketa", "Preverjanje podpisa (SHA-256)", "Razširjanje datotek", "Namestitev in čiščenje" };

    /// <summary>
    /// Eight panels placed at the same spot; after Go runs, only the one at index step is visible.
    /// </summary>
    readonly Panel[] pages = new Panel[8];
    readonly Panel side = new Panel();
    readonly Button back = new PillButton(), next = new PillButton(), cancel = new PillButton();
    readonly TextBox dest = new TextBox();
    /// <summary>
    /// The three switches on the document pages gate Next; shortcut and launch are the install
    /// options, read when the summary is built, when installing starts and on the Finish page.
    /// </summary>
    readonly CheckBox shortcut = new IosSwitch(), launch = new IosSwitch(), accept = new IosSwitch(), termsOk = new IosSwitch(), privacyOk = new IosSwitch();
    readonly Label spaceInfo = new Label(), summary = new Label(), status = new Label(), detail = new Label(), finishTitle = new Label(), finishText = new Label();
    readonly Panel bar = new Panel();
    readonly Button closeBtn = new PillButton();
    readonly Label[] stageLabels = new Label[5];
    /// <summary>
    /// step is the current page index (0 to 7), percent the last reported progress that sets the
    /// bar width, and stage the index of the active entry in StageNames (0 to 4).
    /// </summary>
    int step, percent, stage;
    /// <summary>
    /// running is true from StartInstall until Done; failed and finished record the outcome of the
    /// last run, and StartInstall clears failed again on a retry.
    /// </summary>
    bool running, finished, failed;
    /// <summary>
    /// One Engine instance serves every attempt, retries included; OnClosing sets its Cancel flag
    /// when the user confirms quitting mid-install.
    /// </summary>
    readonly Engine engine = new Engine();

    public SetupForm()
    {
        Text = "Aether Backup Pro - namestitev";
        ClientSize = new Size(780, 520);
        // With no system border, moving the window goes through the mouse handlers below and
        // closing goes through closeBtn or Cancel.
        FormBorderStyle = FormBorderStyle.None;
        MaximizeBox = false;
        StartPosition = FormStartPosition.CenterScreen;
        // The window handle only exists once it has been created, so the rounding call waits for
        // HandleCreated.
        HandleCreated += (s, e) => Native.RoundWindow(Handle);
        // Left presses within the top 44 pixels of the form act as a title bar and are passed to
        // Native.Drag with the window handle.
        MouseDown += (s, e) => { if (e.Button == MouseButtons.Left && e.Y < 44) Native.Drag(Handle); };
        BackColor = Bg;
        ForeColor = Fg;
        Font = new Font("Segoe UI", 10f);

        side.Location = new Point(0, 0); side.Size = new Size(220, 520); side.BackColor = Side;
        side.Paint += PaintSide;
        // The side panel covers the form's left edge and gets its own mouse events, so it repeats
        // the drag handling, here for its top 100 pixels where the logo is painted.
        side.MouseDown += (s, e) => { if (e.Button == MouseButtons.Left && e.Y < 100) Native.Drag(Handle); };
        Controls.Add(side);

        // All pages share one 510 by 410 area to the right of the side panel and start hidden; Go
        // shows exactly one.
        for (int i = 0; i < pages.Length; i++)
        {
            pages[i] = new Panel();
            pages[i].Location = new Point(250, 24);
            pages[i].Size = new Size(510, 410);
            pages[i].BackColor = Bg;
            pages[i].Visible = false;
            Controls.Add(pages[i]);
        }
        // Each builder indexes into pages, so they must run after the loop above has filled the
        // array.
        BuildWelcome(); BuildLicence(); BuildTerms(); BuildPrivacy(); BuildLocation(); BuildSummary(); BuildInstalling(); BuildFinish();

        // Back does no bounds check of its own; Go clamps the index, and UpdateButtons hides Back
        // on the first page anyway.
        Style(back, Card); back.Text = "Nazaj"; back.Location = new Point(414, 466); back.Size = new Size(100, 36); back.Click += (s, e) => Go(step - 1);
        Style(next, Accent); next.ForeColor = Color.White; next.Font = new Font("Segoe UI Semibold", 10.5f); next.Location = new Point(524, 466); next.Size = new Size(116, 36); next.Click += OnNext;
        // Cancel and the close glyph both call Close, so both pass through OnClosing and its
        // confirmation while an install is running.
        Style(cancel, Bg); cancel.Text = "Prekliči"; cancel.ForeColor = Muted; cancel.Location = new Point(660, 466); cancel.Size = new Size(96, 36); cancel.Click += (s, e) => Close();
        closeBtn.Text = "✕"; closeBtn.Size = new Size(30, 30); closeBtn.Location = new Point(742, 10); closeBtn.BackColor = Bg; closeBtn.ForeColor = Muted; closeBtn.Click += (s, e) => Close();
        Controls.AddRange(new Control[] { back, next, cancel, closeBtn });
        // closeBtn at (742, 10) overlaps the top edge of the page area that starts at (250, 24),
        // so it is raised above the page panels added earlier.
        closeBtn.BringToFront();
        // Pressing Enter clicks Next, which also starts the install from the summary page.
        AcceptButton = next;
        FormClosing += OnClosing;
        // Runs last because Go calls UpdateButtons, which sets properties on the buttons
        // configured just above.
        Go(0);
    }

    /// <summary>
    /// Flat, borderless look with a hand cursor, used for the wizard buttons and the browse button;
    /// closeBtn keeps its own colours and is not passed through here.
    /// </summary>
    static void Style(Button b, Color back) { b.FlatStyle = FlatStyle.Flat; b.FlatAppearance.BorderSize = 0; b.BackColor = back; b.ForeColor = Fg; b.Cursor = Cursors.Hand; }

    /// <summary>
    /// Returns a label with a transparent background at a fixed position and size; bold switches to
    /// the Semibold face instead of applying a bold style.
    /// </summary>
    static Label L(string t, int x, int y, int w, int h, Color c, float size, bool bold)
    {
        return new Label { Text = t, Location = new Point(x, y), Size = new Size(w, h), ForeColor = c, Font = new Font(bold ? "Segoe UI Semibold" : "Segoe UI", size), BackColor = Color.Transparent };
    }

    /// <summary>
    /// Static welcome text and a card; nothing here depends on state, and UpdateButtons always
    /// enables Next on this page.
    /// </summary>
    void BuildWelcome()
    {
        var p = pages[Welcome];
        p.Controls.Add(L("Dobrodošli v Aether Backup Pro", 0, 0, 510, 44, Fg, 20, true));
        p.Controls.Add(L("Program za varnostne kopije, obnovitev in reševanje računalnika.", 0, 50, 510, 24, Muted, 10.5f, false));
        var card = new RoundedPanel(Card, 18) { Location = new Point(0, 92), Size = new Size(510, 230) };
        card.Controls.Add(L("Kaj boš dobil", 16, 12, 470, 24, Fg, 11, true));
        card.Controls.Add(L("•  Slika celotnega diska (Windows, programi, nastavitve, datoteke)\n" +
                             "•  Varnostna kopija izbranih map in datotek\n" +
                             "•  Kloniranje diska na drug disk\n" +
                             "•  Obnovitev računalnika in reševalni USB ali ISO\n" +
                             "•  Iskanje zlonamerne kode in obnova izbrisanih podatkov\n" +
                             "•  Vse v slovenščini, korak za korakom", 16, 44, 480, 150, Fg, 10, false));
        card.Controls.Add(L("Potrebuješ: Windows 10/11 (64-bit), skrbniške pravice in internet.", 16, 196, 480, 24, Muted, 9.5f, false));
        p.Controls.Add(card);
        p.Controls.Add(L("Namestitveni program prenese približno 650 MB in vse namesti sam.", 0, 338, 510, 24, Muted, 10f, false));
    }

    /// <summary>
    /// Shows the licence in a read-only text box above the accept switch; Next is enabled on this
    /// page only while accept is checked, and its CheckedChanged handler reruns UpdateButtons so
    /// the change shows at once.
    /// </summary>
    void BuildLicence()
    {
        var p = pages[Licence];
        p.Controls.Add(L("Licenčna pogodba", 0, 0, 510, 40, Fg, 18, true));
        p.Controls.Add(L("Pomikaj se po besedilu do konca. Za nadaljevanje ga moraš sprejeti.", 0, 44, 510, 22, Muted, 10f, false));
        var card = new RoundedPanel(Card, 18) { Location = new Point(0, 74), Size = new Size(510, 270) };
        p.Controls.Add(card);
        var box = new RichTextBox
        {
            ReadOnly = true, Location = new Point(16, 14), Size = new Size(478, 242),
            BackColor = Card, ForeColor = Fg, BorderStyle = BorderStyle.None,
            Text =
"LICENČNA POGODBA ZA KONČNEGA UPORABNIKA (EULA)\r\nAether Backup Pro - različica pogodbe 1.1\r\n\r\n" +
"Prosimo, pozorno preberi to pogodbo. Z izbiro »Sprejemam« ali z namestitvijo oziroma uporabo programa potrjuješ, da si pogodbo prebral, razumel in se z njo strinjaš. Če se ne strinjaš, programa ne nameščaj in ga ne uporabljaj.\r\n\r\n" +
"1. SPLOŠNO\r\n1.1. Ta pogodba ureja razmerje med avtorjem programa Aether Backup Pro (v nadaljevanju »Avtor«) in tabo kot uporabnikom (v nadaljevanju »Uporabnik«).\r\n1.2. »Program« pomeni računalniški program Aether Backup Pro z vsemi pripadajočimi izvršljivimi datotekami, knjižnicami, reševalnim sistemom (ISO), dokumentacijo, posodobitvami in nadgradnjami, ki jih Avtor dobavi.\r\n1.3. Če program uporabljaš v imenu podjetja ali druge organizacije, izjavljaš, da imaš pooblastilo, da jo zavežeš s to pogodbo.\r\n\r\n" +
"2. PODELITEV LICENCE\r\n2.1. Avtor ti podeljuje osebno, neizključno, neprenosljivo in preklicljivo licenco za namestitev in uporabo programa na računalnikih, ki jih imaš v lasti ali jih zakonito upravljaš, in sicer za namene, za katere je program namenjen (izdelava in obnova slik diskov, varnostne kopije datotek, kloniranje, reševalni mediji, iskanje zlonamerne kode in obnova podatkov).\r\n2.2. Za varnostno kopiranje sistemov strank ali tretjih oseb (npr. računalniški servis) je uporaba dovoljena le z ustreznim dovoljenjem lastnika naprave in podatkov.\r\n2.3. Licenca ne pomeni prenosa lastništva programa ali katerekoli pravice intelektualne lastnine na tebe. Vse pravice, ki niso izrecno podeljene, si pridržuje Avtor.\r\n\r\n" +
"3. OMEJITVE\r\n3.1. Programa ne smeš: (a) prodajati, oddajati v najem, posojati ali kako drugače komercialno izkoriščati brez pisnega dovoljenja Avtorja; (b) razširjati ali objavljati na način, ki bi omogočal prenos tretjim osebam, razen prek uradne spletne strani programa; (c) spreminjati, prilagajati ali ustvarjati izpeljanih del; (d) odstranjevati ali spreminjati obvestil o avtorstvu, oznak ali podpisov; (e) zaobiti ali onemogočiti varnostnih ali zaščitnih mehanizmov programa (npr. potrditev pred prepisom diska).\r\n3.2. Programa ne smeš razstavljati, dekompilirati ali kako drugače poskušati pridobiti izvorne kode, razen v obsegu, ki ga zakon izrecno dovoljuje kljub tej prepovedi (npr. za zagotovitev interoperabilnosti v skladu z Direktivo 2009/24/ES in Zakonom o avtorski in sorodnih pravicah).\r\n3.3. Programa ne smeš uporabljati za dejavnosti, ki so v nasprotju z zakonom, vključno z nepooblaščenim dostopom do tujih podatkov ali računalniških sistemov.\r\n\r\n" +
"4. LASTNIŠTVO IN INTELEKTUALNA LASTNINA\r\n4.1. Program je zaščiten z zakonodajo o avtorskih pravicah in mednarodnimi pogodbami. Avtor obdrži vse pravice, naslove in interese v programu, vključno z imenom, podobo in grafičnimi elementi.\r\n4.2. Podatki, ki jih ustvariš s programom (slike diskov, varnostne kopije, nastavitve), ostanejo v tvoji lasti. Avtor do njih nima dostopa in nanje ne uveljavlja nobenih pravic.\r\n\r\n" +
"5. POSODOBITVE\r\n5.1. Avtor lahko program in to pogodbo posodobi. Novo različico lahko namestiš čez obstoječo; tvoje slike, varnostne kopije in nastavitve ostanejo nedotaknjene.\r\n5.2. Če se pogoji pogodbe bistveno spremenijo, boš ob namestitvi nove različice o tem obveščen in moral spremenjene pogoje sprejeti, če želiš nadaljevati z uporabo.\r\n\r\n" +
"6. TVEGANJA, KI JIH PRINAŠA DELO Z DISKI\r\n6.1. Program dela neposredno z diski in particijami. Obnovitev slike, kloniranje, zapis reševalnega USB in podobna dejanja PREPIŠEJO ciljni disk ali ključek, podatkov, ki so bili na njem, pa po prepisu običajno ni mogoče vrniti.\r\n6.2. Pred nevarnimi dejanji program prikaže, kaj bo prepisano, in zahteva potrditev. Odgovornost za izbiro pravega diska in za pregled prikazanih podatkov je izključno tvoja.\r\n6.3. Priporočamo: (a) po izdelavi slike vedno vključi preverjanje celovitosti; (b) sliko hrani na drugem fizičnem disku ali napravi, ne na disku, ki ga kopiraš; (c) občasno preizkusi obnovitev na testnem računalniku ali disku; (d) pred obnovitvijo odklopi diske, ki jih ne potrebuješ.\r\n\r\n" +
"7. KOMPONENTE TRETJIH OSEB IN ODPRTOKODNA PROGRAMSKA OPREMA\r\n7.1. Program vključuje komponente tretjih oseb, ki so licencirane pod svojimi pogoji, med drugim: izvajalno okolje in knjižnice .NET (Microsoft, licenca MIT), YARA (VirusTotal, licenca BSD-3-Clause) in HollowsHunter (hasherezade, licenca BSD-2-Clause) za iskanje zlonamerne kode ter lastniška pravila in orodja za skeniranje.\r\n7.2. Ta pogodba ne omejuje pravic, ki jih imaš po licencah teh komponent. Njihova besedila so priložena programu (mapa DeepScan\\engines, datoteka LICENSES.txt).\r\n\r\n" +
"8. IZJAVA O JAMSTVU\r\n8.1. Avtor si prizadeva za zanesljivo delovanje programa, vendar ga ne more zagotoviti za vse različne konfiguracije strojne in programske opreme. V največjem obsegu, ki ga dopušča zakon, je program na voljo »kot je« in »kot je na voljo«, brez izrecnih ali implicitnih jamstev, vključno z jamstvom za primernost za določen namen, neprekinjeno delovanje in brezhibnost.\r\n8.2. Program ni nadomestilo za strokovno svetovanje o varnosti podatkov. Rezultatov skeniranja zlonamerne kode ni mogoče razumeti kot zagotovilo, da računalnik ni okužen.\r\n\r\n" +
"9. OMEJITEV ODGOVORNOSTI\r\n9.1. V največjem obsegu, ki ga dopušča zakon, Avtor ne odgovarja za posredno, posledično, naključno ali kazensko škodo, izgubo podatkov, izgubljeni dobiček, prekinitev poslovanja ali stroške nadomestnega blaga, ki nastanejo z uporabo ali nezmožnostjo uporabe programa, tudi če je bil na možnost take škode opozorjen.\r\n9.2. Kjer zakon izključitev ali omejitev odgovornosti ne dopušča, se ta določila uporabljajo le v obsegu, ki ga zakon dopušča.\r\n\r\n" +
"10. PRAVICE POTROŠNIKOV\r\n10.1. Če program uporabljaš kot potrošnik po pravu Evropske unije ali Republike Slovenije, ti nobena določba te pogodbe ne odvzema ali omejuje pravic, ki jih po prisilnih predpisih ne moreš izgubiti, zlasti pravic iz Zakona o varstvu potrošnikov in Direktive (EU) 2019/770 o digitalnih vsebinah (skladnost digitalne vsebine, obveščanje o posodobitvah in pravna sredstva).\r\n10.2. Če se katero določilo te pogodbe izkaže za nepošteno v razmerju do potrošnika, to določilo ne zavezuje, pogodba v ostalem ostane v veljavi.\r\n\r\n" +
"11. TRAJANJE IN PRENEHANJE\r\n11.1. Licenca velja, dokler jo spoštuješ. Preneha samodejno, če kršiš katero od določb te pogodbe, zlasti odstavka 2 ali 3.\r\n11.2. Program lahko kadarkoli odstraniš (Nastavitve > Aplikacije > Aether Backup Pro). Odstranitev ne izbriše tvojih slik, varnostnih kopij, nastavitev ali zgodovine.\r\n11.3. Ob prenehanju licence moraš prenehati uporabljati program in izbrisati vse kopije. Določila, ki po naravi stvari veljajo tudi po prenehanju (4, 6, 8, 9, 12), ostanejo v veljavi.\r\n\r\n" +
"12. SPLOŠNE DOLOČBE\r\n12.1. Za to pogodbo velja pravo Republike Slovenije, brez upoštevanja kolizijskih pravil. Za reševanje sporov je pristojno stvarno pristojno sodišče v Sloveniji; za potrošnike ostane v veljavi pristojnost, ki jo določajo prisilni predpisi.\r\n12.2. Če je katero določilo te pogodbe ali njen del neveljaven ali neizvršljiv, to ne vpliva na veljavnost ostalih določil.\r\n12.3. Ta pogodba je celotni dogovor med strankama glede programa in nadomešča vse predhodne dogovore o tej zadevi. Spremembe so veljavne le v pisni obliki ali z novo sprejeto različico pogodbe.\r\n\r\n" +
"Z izbiro »Sprejemam« potrjuješ, da si to pogodbo prebral in se z njo strinjaš."
        };
        card.Controls.Add(box);
        accept.Text = "Sprejemam licenčno pogodbo";
        accept.AutoSize = true;
        accept.Location = new Point(0, 358); accept.ForeColor = Fg;
        // Without this handler Next would stay in whatever state Go last set, because nothing else
        // reruns UpdateButtons while the page is open.
        accept.CheckedChanged += (s, e) => UpdateButtons();
        p.Controls.Add(accept);
    }

    /// <summary>
    /// Same layout as the licence page; here termsOk gates Next in the same way.
    /// </summary>
    void BuildTerms()
    {
        var p = pages[Terms];
        p.Controls.Add(L("Pogoji uporabe", 0, 0, 510, 40, Fg, 18, true));
        p.Controls.Add(L("Kaj lahko pričakuješ od programa in kaj je tvoja odgovornost.", 0, 44, 510, 22, Muted, 10, false));
        var card = new RoundedPanel(Card, 18) { Location = new Point(0, 74), Size = new Size(510, 270) };
        p.Controls.Add(card);
        var box = new RichTextBox
        {
            ReadOnly = true, Location = new Point(16, 14), Size = new Size(478, 242),
            BackColor = Card, ForeColor = Fg, BorderStyle = BorderStyle.None,
            Text =
"POGOJI UPORABE IN ODGOVORNA UPORABA\r\nAether Backup Pro - različica 1.1\r\n\r\n" +
"Ti pogoji dopolnjujejo licenčno pogodbo in pojasnjujejo, kaj lahko od programa pričakuješ in kaj je tvoja odgovornost.\r\n\r\n" +
"1. NAMEN PROGRAMA\r\nAether Backup Pro je orodje za izdelavo slik diskov, varnostno kopiranje datotek, kloniranje diskov, obnovitev sistema, izdelavo reševalnih medijev (USB, ISO), iskanje zlonamerne kode in obnovo izbrisanih podatkov. Program ni protivirusni program v polnem pomenu in ne nadomešča stalne zaščite v realnem času.\r\n\r\n" +
"2. SKRBNIŠKE PRAVICE\r\nProgram potrebuje skrbniške pravice za neposreden dostop do diskov, za ustvarjanje senčnih kopij (VSS) in za pisanje reševalnih ključkov. Skrbniške pravice uporablja samo za ta namen. Namestitveni program jih potrebuje za pisanje v mapo na disku C: in za vnos v register (seznam nameščenih aplikacij).\r\n\r\n" +
"3. VARNA UPORABA - PRIPOROČILA\r\n3.1. Pravilo 3-2-1: hrani vsaj tri kopije podatkov, na dveh različnih vrstah medijev, od katerih je ena zunaj hiše ali v drugem prostoru.\r\n3.2. Sliko sistema vedno shrani na drug fizični disk, ne na disk, ki ga kopiraš. Če se ta disk pokvari, bo pokvarjena tudi kopija.\r\n3.3. Po vsaki pomembni kopiji uporabi preverjanje celovitosti. Program primerja vsak blok slike z zapisanim izvlečkom, tako da veš, ali je kopija berljiva.\r\n3.4. Občasno preizkusi obnovitev. Kopija, ki je nisi nikoli preizkusil, je le upanje, ne varnost.\r\n3.5. Če slike šifriraš z geslom, geslo shrani na varno mesto, ločeno od slike. Brez gesla šifrirane slike ni mogoče obnoviti - niti Avtor ne more pomagati.\r\n\r\n" +
"4. DEJANJA, KI PREPIŠEJO PODATKE\r\nObnovitev slike, kloniranje in zapis reševalnega ključka izbrišejo vse podatke na ciljnem disku ali ključku. Program vedno prikaže, kaj bo prepisano, in zahteva izrecno potrditev (pri obnovitvi vpis potrditvenega besedila). Preveri številko in ime diska - napačna izbira pomeni nepovratno izgubo podatkov.\r\n\r\n" +
"5. UPORABA NA TUJIH NAPRAVAH (SERVIS)\r\nČe program uporabljaš za stranke ali tretje osebe, moraš pred delom pridobiti njihovo dovoljenje, jih obvestiti o tem, katere podatke kopiraš in kam jih shraniš, ter poskrbeti za varno hrambo in izbris kopij po dogovorjenem roku. Odgovornost za zakonito obdelavo teh podatkov nosiš ti (oziroma podjetje, za katerega delaš).\r\n\r\n" +
"6. ISKANJE ZLONAMERNE KODE\r\nIskalnik uporablja pravila in orodja tretjih oseb. Kot vsak tak program lahko zamudi zlonamerno kodo (lažno negativen rezultat) ali označi neškodljivo datoteko (lažno pozitiven rezultat). Ne brisi sistemskih datotek samo na podlagi rezultata skeniranja, ne da bi preveril, kaj je označeno.\r\n\r\n" +
"7. OBNOVA IZBRISANIH PODATKOV\r\nUspešnost obnove je odvisna od tega, ali so bili podatki že prepisani. Ne zagotavljamo, da bo mogoče obnoviti vse ali določene datoteke. Za pomembne podatke po izbrisu takoj prenehaj uporabljati disk.\r\n\r\n" +
"8. REŠEVALNI MEDIJ\r\nReševalni ključek ali ISO se zažene mimo nameščenega Windows in omogoča obnovitev, ko se sistem ne zažene. Za zagon s ključka mora biti v BIOS-u/UEFI omogočen zagon z USB in po potrebi izklopljen Secure Boot, če to zahteva tvoj računalnik.\r\n\r\n" +
"9. PODPORA IN DOSTOPNOST\r\nProgram prejema posodobitve prek uradne spletne strani. Podpora se izvaja po načelu razumnega prizadevanja; ne zagotavljamo določenega odzivnega časa, razen če je z Avtorjem pisno dogovorjeno drugače.\r\n\r\n" +
"10. NEPRAVILNA UPORABA\r\nAvtor lahko prekine ali omeji dostop do prenosa programa osebi, ki program ali spletno stran zlorablja (npr. avtomatiziran masovni prenos, poskusi vdora).\r\n\r\n" +
"11. SPREMEMBE POGOJEV\r\nPogoje lahko Avtor posodobi. Trenutno veljavna različica je vedno prikazana ob namestitvi in na spletni strani programa.\r\n\r\n" +
"12. STIK\r\nVprašanja, prijave napak in zahteve v zvezi s temi pogoji pošlji prek kontaktnih podatkov na spletni strani installer-host.example."
        };
        card.Controls.Add(box);
        termsOk.Text = "Sprejemam pogoje uporabe";
        termsOk.AutoSize = true;
        termsOk.Location = new Point(0, 358);
        termsOk.ForeColor = Fg;
        termsOk.CheckedChanged += (s, e) => UpdateButtons();
        p.Controls.Add(termsOk);
    }

    /// <summary>
    /// Same layout again; privacyOk gates Next on this page.
    /// </summary>
    void BuildPrivacy()
    {
        var p = pages[Privacy];
        p.Controls.Add(L("Zasebnost in dovoljenja", 0, 0, 510, 40, Fg, 18, true));
        p.Controls.Add(L("Katere podatke obdelujeta namestitev in program ter kakšne pravice imaš.", 0, 44, 510, 22, Muted, 10, false));
        var card = new RoundedPanel(Card, 18) { Location = new Point(0, 74), Size = new Size(510, 270) };
        p.Controls.Add(card);
        var box = new RichTextBox
        {
            ReadOnly = true, Location = new Point(16, 14), Size = new Size(478, 242),
            BackColor = Card, ForeColor = Fg, BorderStyle = BorderStyle.None,
            Text =
"OBVESTILO O ZASEBNOSTI IN VARSTVU OSEBNIH PODATKOV\r\nAether Backup Pro - različica 1.1\r\n\r\n" +
"To obvestilo pojasnjuje, katere podatke obdelujeta namestitveni program in program Aether Backup Pro, zakaj, kako dolgo in kakšne pravice imaš v skladu z Uredbo (EU) 2016/679 (GDPR) in Zakonom o varstvu osebnih podatkov (ZVOP-2).\r\n\r\n" +
"1. UPRAVLJAVEC\r\nUpravljavec podatkov, ki nastanejo pri prenosu namestitvenega programa s spletne strani, je Avtor programa. Kontaktni podatki so objavljeni na spletni strani installer-host.example.\r\n\r\n" +
"2. KAKO DELUJE PROGRAM IN KAJ SE POŠILJA\r\n2.1. Program Aether Backup Pro deluje lokalno na tvojem računalniku. Slike diskov, varnostne kopije, nastavitve in zgodovina ostanejo na tvojih diskih. Program med običajnim delom ne pošilja vsebine diskov ali datotek v splet in ne vsebuje telemetrije ali sledenja uporabi.\r\n2.2. Namestitveni program se poveže samo s strežnikom installer-host.example, s katerega prenese namestitveni paket (AetherBackupPro-Setup.zip) in datoteko s podpisom SHA-256. Namestitveni program ne pošilja imena računalnika, imena uporabnika, seznama programov, datotek ali drugih osebnih podatkov.\r\n\r\n" +
"3. KATERI PODATKI NASTANEJO PRI PRENOSU\r\n3.1. Pri prenosu s spletne strani nastanejo običajni podatki o zahtevi: tvoj naslov IP, čas zahteve, naslov prenesene datoteke, količina prenesenih podatkov in vrsta odjemalca (User-Agent).\r\n3.2. Te podatke obdeluje ponudnik gostovanja (Cloudflare, Inc.) kot obdelovalec za Avtorja, za omogočanje prenosa, varnost in preprečevanje zlorab.\r\n\r\n" +
"4. NAMEN IN PRAVNA PODLAGA\r\nNamen: omogočiti prenos programa, zagotoviti delovanje in varnost strežnika ter preprečevati zlorabe. Pravna podlaga: zakoniti interes upravljavca (točka (f) prvega odstavka 6. člena GDPR) - zagotavljanje delovanja in varnosti storitve. Tvoje pravice in svoboščine zaradi te obdelave niso prizadete, saj gre za minimalne tehnične podatke.\r\n\r\n" +
"5. PREJEMNIKI IN PRENOSI V TRETJE DRŽAVE\r\nPrejemnik: ponudnik gostovanja Cloudflare, Inc. (ZDA), ki ima omrežje strežnikov po vsem svetu. Prenos v ZDA je urejen z ustreznimi zaščitnimi ukrepi (standardne pogodbene klavzule in/ali Okvir EU-ZDA za varstvo podatkov, če je ponudnik nanj vpisan). Podatkov ne prodajamo in jih ne posredujemo drugim.\r\n\r\n" +
"6. ROK HRAMBE\r\nDnevniki zahtev pri ponudniku gostovanja se hranijo omejen čas, ki ga določa ponudnik (običajno nekaj dni do nekaj tednov), nato se samodejno izbrišejo. Avtor podatkov iz prenosov ne hrani dlje in jih ne uporablja za profiliranje.\r\n\r\n" +
"7. PODATKI, KI JIH OBDELUJEŠ Z UPORABO PROGRAMA\r\n7.1. Vsebina slik in kopij je tvoja. Avtor do nje nima dostopa in je ne obdeluje. Za osebne podatke tretjih oseb, ki jih kopiraš (npr. podatki strank), si upravljavec ali obdelovalec ti, in zanje veljajo tvoje obveznosti po GDPR.\r\n7.2. Šifrirane slike varuje geslo, ki ga določiš ti. Avtor gesla ne hrani in slik ne more odkleniti.\r\n\r\n" +
"8. ZAHTEVANA DOVOLJENJA V OPERACIJSKEM SISTEMU\r\nSkrbniške pravice (UAC), dostop do diskov, senčna kopija (VSS), zapis v register za odstranitev in ustvarjanje bližnjice na namizju. Dovoljenja se uporabljajo izključno za delovanje programa.\r\n\r\n" +
"9. VARNOST\r\nPrenos poteka po šifrirani povezavi (HTTPS). Namestitveni program preveri podpis SHA-256 prenesenega paketa in ga zavrne, če se ne ujema z objavljenim. Program ni podpisan z digitalnim potrdilom izdajatelja, zato lahko Windows SmartScreen ali protivirusni program prikaže opozorilo; podpis SHA-256 na spletni strani ti omogoča neodvisno preverjanje.\r\n\r\n" +
"10. TVOJE PRAVICE\r\nImaš pravico do dostopa do podatkov (15. člen GDPR), popravka (16.), izbrisa (17.), omejitve obdelave (18.), prenosljivosti (20.) in ugovora (21.). Uveljavljaš jih z zahtevo Avtorju prek kontaktnih podatkov na spletni strani. Ker Avtor iz prenosov ne hrani podatkov, po katerih bi te lahko neposredno identificiral, bo za obravnavo zahteve morda potrebna dodatna informacija (npr. približen čas prenosa).\r\n\r\n" +
"11. PRITOŽBA\r\nČe meniš, da je obdelava tvojih podatkov v nasprotju z zakonodajo, imaš pravico do pritožbe pri nadzornem organu: Informacijski pooblaščenec Republike Slovenije, Dunajska cesta 22, 1000 Ljubljana, www.ip-rs.si.\r\n\r\n" +
"12. OTROCI\r\nProgram ni namenjen otrokom, mlajšim od 15 let, in podatkov o njih namenoma ne zbira.\r\n\r\n" +
"13. SPREMEMBE OBVESTILA\r\nObvestilo lahko posodobimo, če se spremeni način obdelave ali zakonodaja. Veljavna različica je vedno prikazana ob namestitvi in objavljena na spletni strani programa."
        };
        card.Controls.Add(box);
        privacyOk.Text = "Prebral sem obvestilo o zasebnosti";
        privacyOk.AutoSize = true;
        privacyOk.Location = new Point(0, 358);
        privacyOk.ForeColor = Fg;
        privacyOk.CheckedChanged += (s, e) => UpdateButtons();
        p.Controls.Add(privacyOk);
    }

    /// <summary>
    /// Folder page: dest holds the target path that StartInstall passes to Engine.Run, and that
    /// Done and OnNext reuse after trimming.
    /// </summary>
    void BuildLocation()
    {
        var p = pages[LocationPg];
        p.Controls.Add(L("Mesto namestitve", 0, 0, 510, 40, Fg, 18, true));
        p.Controls.Add(L("Priporočeno: privzeto mesto na disku C: (ne v začasnih datotekah).", 0, 44, 510, 22, Muted, 10, false));
        var card = new RoundedPanel(Card, 18) { Location = new Point(0, 84), Size = new Size(510, 200) };
        card.Controls.Add(L("Namesti v mapo", 16, 12, 300, 22, Muted, 10, false));
        // Assigned before the TextChanged handler is attached, so no space check runs now; Go
        // calls UpdateSpace whenever this page is entered.
        dest.Text = Program.DefaultDest;
        dest.Location = new Point(16, 38); dest.Width = 370;
        dest.BackColor = Bg; dest.ForeColor = Fg; dest.BorderStyle = BorderStyle.FixedSingle;
        // Every edit rechecks free space, so the message follows the path as it is typed.
        dest.TextChanged += (s, e) => UpdateSpace();
        card.Controls.Add(dest);
        var browse = new PillButton();
        Style(browse, Bg);
        browse.Text = "Prebrskaj..."; browse.Location = new Point(396, 36); browse.Size = new Size(98, 28);
        // The chosen folder gets a fixed subfolder name appended, so picking D:\Apps yields
        // D:\Apps followed by that subfolder; the using block disposes the dialog.
        browse.Click += (s, e) => { using (var f = new FolderBrowserDialog()) if (f.ShowDialog() == DialogResult.OK) dest.Text = Path.Combine(f.SelectedPath, "AetherBackupPro"); };
        card.Controls.Add(browse);
        spaceInfo.BackColor = Color.Transparent;
        // summary lives on the summary page, but its transparent background is set here next to
        // spaceInfo.
        summary.BackColor = Color.Transparent;
        spaceInfo.Location = new Point(16, 72); spaceInfo.Size = new Size(478, 22); spaceInfo.ForeColor = Muted;
        card.Controls.Add(spaceInfo);
        // Both options default to on and are never changed by the code, only by the user.
        shortcut.Text = "Ustvari bližnjico na namizju"; shortcut.Checked = true; shortcut.AutoSize = true; shortcut.Location = new Point(16, 116); shortcut.ForeColor = Fg;
        card.Controls.Add(shortcut);
        launch.Text = "Zaženi Aether ob koncu namestitve"; launch.Checked = true; launch.AutoSize = true; launch.Location = new Point(16, 146); launch.ForeColor = Fg;
        card.Controls.Add(launch);
        p.Controls.Add(card);
        p.Controls.Add(L("Odstranitev: Nastavitve > Aplikacije > Aether Backup Pro. Kopije in nastavitve ostanejo.", 0, 300, 510, 40, Muted, 9.5f, false));
    }

    /// <summary>
    /// The summary label stays empty here; Go rebuilds its text each time this page is shown, so it
    /// reflects the latest folder and switch values.
    /// </summary>
    void BuildSummary()
    {
        var p = pages[Summary];
        p.Controls.Add(L("Pripravljeno za namestitev", 0, 0, 510, 40, Fg, 18, true));
        p.Controls.Add(L("Preveri izbiro. Namestitev se začne, ko pritisneš »Namesti«.", 0, 44, 510, 22, Muted, 10, false));
        var card = new RoundedPanel(Card, 18) { Location = new Point(0, 84), Size = new Size(510, 250) };
        summary.Location = new Point(16, 14); summary.Size = new Size(478, 226); summary.ForeColor = Fg;
        card.Controls.Add(summary);
        p.Controls.Add(card);
    }

    /// <summary>
    /// Progress page: five stage labels, the painted bar, a status line for the current message and
    /// a detail area that holds the error text after a failure.
    /// </summary>
    void BuildInstalling()
    {
        var p = pages[Installing];
        p.Controls.Add(L("Nameščam Aether Backup Pro", 0, 0, 510, 40, Fg, 18, true));
        p.Controls.Add(L("Ne zapiraj okna. Namestitev traja nekaj minut, odvisno od hitrosti povezave.", 0, 44, 510, 22, Muted, 10, false));
        for (int i = 0; i < stageLabels.Length; i++)
        {
            // Labels start empty and are stacked 30 pixels apart from y 90, so the fifth sits at y
            // 210, above the bar at y 262; ShowStages fills their text.
            stageLabels[i] = L("", 0, 90 + i * 30, 510, 26, Muted, 10.5f, false);
            p.Controls.Add(stageLabels[i]);
        }
        // A plain panel whose look comes entirely from PaintBar; its BackColor matches the page so
        // only the painted pill shows.
        bar.Location = new Point(0, 262); bar.Size = new Size(510, 12); bar.BackColor = Bg;
        bar.Paint += PaintBar;
        p.Controls.Add(bar);
        status.Location = new Point(0, 282); status.Size = new Size(510, 24); status.ForeColor = Fg;
        p.Controls.Add(status);
        detail.Location = new Point(0, 310); detail.Size = new Size(510, 90); detail.ForeColor = Muted; detail.Font = new Font("Segoe UI", 9.5f);
        p.Controls.Add(detail);
    }

    /// <summary>
    /// Only the empty title and text labels are placed here; Done fills them and sets the title
    /// colour on success.
    /// </summary>
    void BuildFinish()
    {
        var p = pages[Finish];
        finishTitle.Location = new Point(0, 0); finishTitle.Size = new Size(510, 44); finishTitle.Font = new Font("Segoe UI Semibold", 20f);
        p.Controls.Add(finishTitle);
        finishText.Location = new Point(0, 60); finishText.Size = new Size(510, 240); finishText.ForeColor = Fg;
        p.Controls.Add(finishText);
    }

    /// <summary>
    /// Paints the logo and one row per step from StepNames. Rows are 42 pixels apart starting at
    /// 110, so row 7 (Finish) sits at y 404.
    /// </summary>
    void PaintSide(object s, PaintEventArgs e)
    {
        var g = e.Graphics;
        g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
        using (var b = new SolidBrush(Accent)) g.FillEllipse(b, 24, 24, 34, 34);
        using (var f = new Font("Segoe UI Semibold", 12f))
        using (var b = new SolidBrush(Fg)) g.DrawString("Aether", f, b, 66, 26);
        using (var f = new Font("Segoe UI", 8.5f))
        using (var b = new SolidBrush(Muted)) g.DrawString("Backup Pro", f, b, 67, 46);
        for (int i = 0; i < StepNames.Length; i++)
        {
            int y = 110 + i * 42;
            // Steps before the current one count as done and show a tick on the Ok colour; the
            // current step always shows its number on the accent colour, because current is tested
            // first.
            bool done = i < step || (finished && i <= step);
            bool current = i == step;
            using (var b = new SolidBrush(current ? Accent : (done ? Ok : Card))) g.FillEllipse(b, 26, y, 24, 24);
            // The tick is drawn at x 30 and a digit at x 33, both inside the 24-pixel circle that
            // starts at x 26.
            using (var f = new Font("Segoe UI Semibold", 9f))
            using (var b = new SolidBrush(Color.White)) g.DrawString((done && !current) ? "✓" : (i + 1).ToString(), f, b, (done && !current) ? 30 : 33, y + 3);
            using (var f = new Font("Segoe UI", 10f, current ? FontStyle.Bold : FontStyle.Regular))
            using (var b = new SolidBrush(current ? Fg : Muted)) g.DrawString(StepNames[i], f, b, 60, y + 2);
        }
    }

    /// <summary>
    /// Draws a full-width rounded track, then a rounded fill from the left whose length follows
    /// percent.
    /// </summary>
    void PaintBar(object s, PaintEventArgs e)
    {
        var g = e.Graphics;
        g.Clear(Bg);
        g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
        using (var path = Round.Rect(new RectangleF(0, 0, bar.Width - 1, bar.Height - 1), bar.Height / 2f))
        using (var b = new SolidBrush(Card)) g.FillPath(b, path);
        // Scales the usable 509 pixels by percent, e.g. 50 gives 254.5; the floor of bar.Height
        // (12) keeps a small fill at least as long as its rounded ends, so 1 percent draws 12
        // rather than 5.09.
        float w = Math.Max(bar.Height, (bar.Width - 1) * percent / 100f);
        // At 0 nothing is filled, so a fresh start shows an empty track even though w is at least
        // 12.
        if (percent > 0)
            using (var path = Round.Rect(new RectangleF(0, 0, w, bar.Height - 1), bar.Height / 2f))
            using (var b = new SolidBrush(failed ? Err : Accent)) g.FillPath(b, path);
    }

    /// <summary>
    /// Shows free space on the drive that holds dest; GetFullPath resolves a relative entry against
    /// the current directory before the root is taken.
    /// </summary>
    void UpdateSpace()
    {
        // Any exception while resolving the path or reading the drive, an empty box for example,
        // is reported in red as an invalid path.
        try
        {
            string root = Path.GetPathRoot(Path.GetFullPath(dest.Text.Trim()));
            var di = new DriveInfo(root);
            // Divides by 2^30 bytes, so 5368709120 free bytes shows as 5.0 GB; below 3 the line
            // turns red, but Next stays enabled on this page regardless.
            double gb = di.AvailableFreeSpace / 1073741824.0;
            spaceInfo.Text = "Prosto na " + root + ": " + gb.ToString("0.0") + " GB (potrebnih približno 3 GB med namestitvijo)";
            spaceInfo.ForeColor = gb < 3 ? Err : Muted;
        }
        catch { spaceInfo.Text = "Pot ni veljavna."; spaceInfo.ForeColor = Err; }
    }

    /// <summary>
    /// Switches to page i. The index is clamped to 0..7, so Go(-1) stays on page 0 and Go(9) lands
    /// on page 7.
    /// </summary>
    void Go(int i)
    {
        step = Math.Max(0, Math.Min(pages.Length - 1, i));
        for (int k = 0; k < pages.Length; k++) pages[k].Visible = (k == step);
        // Refreshes the space line on every visit, since the initial path was set before the
        // TextChanged handler existed.
        if (step == LocationPg) UpdateSpace();
        // Rebuilt on every visit to the summary so it matches the current folder, with surrounding
        // spaces trimmed, and both switches.
        if (step == Summary) summary.Text =
            "Mapa:  " + dest.Text.Trim() + "\n" +
            "Bližnjica na namizju:  " + (shortcut.Checked ? "da" : "ne") + "\n" +
            "Zaženi po namestitvi:  " + (launch.Checked ? "da" : "ne") + "\n\n" +
            "Kaj se bo zgodilo:\n" +
            "1.  Prenos paketa (približno 650 MB) s strežnika installer-host.example\n" +
            "2.  Preverjanje podpisa SHA-256, da se datoteka ujema z objavljeno\n" +
            "3.  Razširjanje in namestitev v izbrano mapo\n" +
            "4.  Vnos v Nastavitve > Aplikacije (za odstranitev) in čiščenje začasnih datotek";
        // PaintSide draws from step, so the side panel has to be repainted after every page
        // change.
        side.Invalidate();
        UpdateButtons();
        // Focus goes to the gating switch on the three document pages, and to Next on the summary
        // and finish pages.
        if (step == Licence) accept.Focus();
        else if (step == Terms) termsOk.Focus();
        else if (step == Privacy) privacyOk.Focus();
        else if (step == Summary || step == Finish) next.Focus();
    }

    /// <summary>
    /// Derives every button's visibility, text and enabled state from step and the run flags; call
    /// it after any of them changes.
    /// </summary>
    void UpdateButtons()
    {
        // Back shows only on pages 1 to 5 and never during a run; the Installing case below
        // overrides this after a failure.
        back.Visible = step > 0 && step < Installing && !running;
        // Cancel stays hidden while an install is actively running on the Installing page, and on
        // the Finish page. It comes back if the install failed.
        cancel.Visible = step < Finish && !(step == Installing && !failed && !finished);
        cancel.Text = "Prekliči";
        switch (step)
        {
            case Welcome: next.Text = "Naprej"; next.Enabled = true; break;
            case Licence: next.Text = "Naprej"; next.Enabled = accept.Checked; break;
            case Terms: next.Text = "Naprej"; next.Enabled = termsOk.Checked; break;
            case Privacy: next.Text = "Naprej"; next.Enabled = privacyOk.Checked; break;
            case LocationPg: next.Text = "Naprej"; next.Enabled = true; break;
            case Summary: next.Text = "Namesti"; next.Enabled = true; break;
            // During a run Next is a disabled progress caption; after a failure it becomes the
            // retry, and Back reappears so the user can return, since Go(step - 1) from Installing
            // lands on Summary.
            case Installing: next.Text = failed ? "Poskusi znova" : "Nameščam..."; next.Enabled = failed; back.Visible = failed; break;
            // Only the Finish page reaches this case: after success with launch on, Next reads as
            // a launch button, otherwise as close.
            default: next.Text = finished ? (launch.Checked ? "Zaženi" : "Zapri") : "Zapri"; next.Enabled = true; break;
        }
    }

    /// <summary>
    /// Next does one of three things: starts or retries the install, ends the wizard on the Finish
    /// page, or advances one page.
    /// </summary>
    void OnNext(object s, EventArgs e)
    {
        if (step == Summary || (step == Installing && failed)) { StartInstall(); return; }
        if (step == Finish)
        {
            // Launch happens only after a successful install with the switch on; a failed process
            // start is swallowed and the form still closes.
            if (finished && launch.Checked)
                try { Process.Start(Path.Combine(dest.Text.Trim(), "Aether.exe")); } catch { }
            Close(); return;
        }
        Go(step + 1);
    }

    /// <summary>
    /// Resets the run state, shows the Installing page and runs Engine.Run on a worker thread; the
    /// worker touches the UI only through Post.
    /// </summary>
    void StartInstall()
    {
        // Clearing failed and setting running before Go makes UpdateButtons show the disabled
        // caption and hide Back and Cancel, retries included.
        failed = false; running = true; percent = 0; stage = 0;
        status.ForeColor = Fg; detail.Text = "";
        Go(Installing);
        bar.Invalidate();
        ShowStages();
        // Control values are read here on the UI thread and captured as locals, because WinForms
        // controls must not be read from the worker.
        string d = dest.Text; bool sc = shortcut.Checked;
        var th = new Thread(() =>
        {
            string err = engine.Run(d, sc, delegate(int p, string msg)
            {
                Post(delegate
                {
                    percent = p; status.Text = msg;
                    // Maps percent to a stage: below 2 is 0, 2 to 69 is 1, 70 to 75 is 2, 76 to 87
                    // is 3, 88 and up is 4; e.g. 72 gives 2 and 90 gives 4.
                    stage = p < 2 ? 0 : (p < 70 ? 1 : (p < 76 ? 2 : (p < 88 ? 3 : 4)));
                    bar.Invalidate(); ShowStages();
                });
            });
            // Run's return value goes to Done on the UI thread once Run has returned; null means
            // success.
            Post(delegate { Done(err); });
        });
        // A background thread does not keep the process alive, so a confirmed close ends the
        // program without waiting for Run to return.
        th.IsBackground = true; th.Start();
    }

    // Once the window has been closed during an install, the worker has nothing left to update,
    // and BeginInvoke would throw on its thread.
    void Post(MethodInvoker m) { try { BeginInvoke(m); } catch (InvalidOperationException) { } }

    /// <summary>
    /// Rewrites all five stage labels from stage, running and finished. With stage 2 during a run,
    /// entries 0 and 1 get a green tick, entry 2 an arrow, and 3 and 4 stay plain and muted; after
    /// a failure running is false, so no arrow shows.
    /// </summary>
    void ShowStages()
    {
        for (int i = 0; i < stageLabels.Length; i++)
        {
            bool done = finished || i < stage, cur = (i == stage && running);
            stageLabels[i].Text = (done ? "✓   " : (cur ? "›   " : "     ")) + StageNames[i];
            stageLabels[i].ForeColor = done ? Ok : (cur ? Fg : Muted);
        }
    }

    /// <summary>
    /// Runs on the UI thread with Run's result: null finishes and moves to the Finish page, while
    /// any other string becomes the detail text and leaves the Installing page up with a retry.
    /// </summary>
    void Done(string err)
    {
        running = false;
        if (err == null)
        {
            // percent is forced to 100 so the bar is full whatever the last report was, and
            // finished makes every stage show a tick.
            finished = true; percent = 100; bar.Invalidate();
            ShowStages();
            finishTitle.ForeColor = Ok;
            finishTitle.Text = "Namestitev je končana";
            finishText.Text = "Aether Backup Pro je nameščen v:\n" + dest.Text.Trim() + "\n\n" +
                "Zaženeš ga lahko z bližnjice na namizju ali iz mape. " +
                "Odstraniš ga v Nastavitve > Aplikacije.\n\n" +
                "Priporočen prvi korak: na začetnem zaslonu izberi »Naredi sliko tega računalnika« in shrani prvo varnostno kopijo.";
            Go(Finish);
        }
        else
        {
            failed = true; status.ForeColor = Err; status.Text = "Namestitev ni uspela";
            // Go is not called on failure, so UpdateButtons is called directly to turn Next into
            // the retry and bring back Back and Cancel.
            detail.Text = err; bar.Invalidate(); ShowStages(); UpdateButtons();
        }
    }

    /// <summary>
    /// Only a running install asks for confirmation; otherwise the form closes at once. No cancels
    /// the close, and Yes sets engine.Cancel and lets the window close.
    /// </summary>
    void OnClosing(object s, FormClosingEventArgs e)
    {
        if (running) { if (MessageBox.Show("Namestitev še teče. Res jo želiš prekiniti?", "Aether", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No) e.Cancel = true; else engine.Cancel = true; }
    }
}
