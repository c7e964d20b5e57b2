/*
 * Holds three Slovenian-language legal texts as constant strings: an end-user licence, terms of
 * use and a privacy notice. Each text is a chain of literal lines joined with N, with one clause
 * per line and a blank line between sections, so a multi-line Windows text control shows them as
 * separate paragraphs. The file contains no logic. Editing means changing literals while keeping
 * the section numbering, internal cross-references and statements about the installer consistent
 * with the code in Engine and Program.
 */
using System.Security.Cryptography;
using System.Windows.Forms;

/// <summary>
/// Static holder with no state besides constants; reading Legal.Licence, Legal.Terms or
/// Legal.Privacy yields the complete text in one string.
/// </summary>
static class Legal
{
    /// <summary>
    /// CRLF rather than a bare line feed, because a Windows multi-line text box breaks lines only
    /// on CRLF. Because N is const, every text below stays a constant expression, so the long
    /// concatenations cost nothing at run time.
    /// </summary>
    const string N = "\r\n";

    /// <summary>
    /// End-user licence in twelve numbered sections. The closing line repeats the acceptance
    /// wording of the opening paragraph, so any change to that wording belongs in both places.
    /// Clause 11.1 names sections 2 and 3, and clause 11.3 lists sections 4, 6, 8, 9 and 12 by
    /// number, so inserting or removing a section means updating those references. Clause 7.2
    /// contains a folder path whose backslash is doubled as a C# escape, so the reader sees a
    /// single one.
    /// </summary>
    public const string Licence =
        "LICENČNA POGODBA ZA KONČNEGA UPORABNIKA (EULA)" + N +
        "Aether Backup Pro - različica pogodbe 1.1" + N + N +
        "Prosimo, pozorno preberi to pogodbo. Z izbiro »Sprejemam« ali z namestitvijo oziroma uporabo programa potrjuješ, da si pogodbo prebral, razumel in se z njo strinjaš. Če se ne strinjaš, programa ne nameščaj in ga ne uporabljaj." + N + N +
        "1. SPLOŠNO" + N +
        "1.1. Ta pogodba ureja razmerje med avtorjem programa Aether Backup Pro (v nadaljevanju »Avtor«) in tabo kot uporabnikom (v nadaljevanju »Uporabnik«)." + N +
        "1.2. »Program« pomeni računalniški program Aether Backup Pro z vsemi pripadajočimi izvršljivimi datotekami, knjižnicami, reševalnim sistemom (ISO), dokumentacijo, posodobitvami in nadgradnjami, ki jih Avtor dobavi." + N +
        "1.3. Če program uporabljaš v imenu podjetja ali druge organizacije, izjavljaš, da imaš pooblastilo, da jo zavežeš s to pogodbo." + N + N +
        "2. PODELITEV LICENCE" + N +
        "2.1. Avtor ti podeljuje osebno, neizključno, neprenosljivo in preklicljivo licenco za namestitev in uporabo programa na računalnikih, ki jih imaš v lasti ali jih zakonito upravljaš, in sicer za namene, za katere je program namenjen (izdelava in obnova slik diskov, varnostne kopije datotek, kloniranje, reševalni mediji, iskanje zlonamerne kode in obnova podatkov)." + N +
        "2.2. Za varnostno kopiranje sistemov strank ali tretjih oseb (npr. računalniški servis) je uporaba dovoljena le z ustreznim dovoljenjem lastnika naprave in podatkov." + N +
        "2.3. Licenca ne pomeni prenosa lastništva programa ali katerekoli pravice intelektualne lastnine na tebe. Vse pravice, ki niso izrecno podeljene, si pridržuje Avtor." + N + N +
        "3. OMEJITVE" + N +
        "3.1. Programa ne smeš: (a) prodajati, oddajati v najem, posojati ali kako drugače komercialno izkoriščati brez pisnega dovoljenja Avtorja; (b) razširjati ali objavljati na način, ki bi omogočal prenos tretjim osebam, razen prek uradne spletne strani programa; (c) spreminjati, prilagajati ali ustvarjati izpeljanih del; (d) odstranjevati ali spreminjati obvestil o avtorstvu, oznak ali podpisov; (e) zaobiti ali onemogočiti varnostnih ali zaščitnih mehanizmov programa (npr. potrditev pred prepisom diska)." + N +
        "3.2. Programa ne smeš razstavljati, dekompilirati ali kako drugače poskušati pridobiti izvorne kode, razen v obsegu, ki ga zakon izrecno dovoljuje kljub tej prepovedi (npr. za zagotovitev interoperabilnosti v skladu z Direktivo 2009/24/ES in Zakonom o avtorski in sorodnih pravicah)." + N +
        "3.3. Programa ne smeš uporabljati za dejavnosti, ki so v nasprotju z zakonom, vključno z nepooblaščenim dostopom do tujih podatkov ali računalniških sistemov." + N + N +
        "4. LASTNIŠTVO IN INTELEKTUALNA LASTNINA" + N +
        "4.1. Program je zaščiten z zakonodajo o avtorskih pravicah in mednarodnimi pogodbami. Avtor obdrži vse pravice, naslove in interese v programu, vključno z imenom, podobo in grafičnimi elementi." + N +
        "4.2. Podatki, ki jih ustvariš s programom (slike diskov, varnostne kopije, nastavitve), ostanejo v tvoji lasti. Avtor do njih nima dostopa in nanje ne uveljavlja nobenih pravic." + N + N +
        "5. POSODOBITVE" + N +
        "5.1. Avtor lahko program in to pogodbo posodobi. Novo različico lahko namestiš čez obstoječo; tvoje slike, varnostne kopije in nastavitve ostanejo nedotaknjene." + N +
        "5.2. Če se pogoji pogodbe bistveno spremenijo, boš ob namestitvi nove različice o tem obveščen in moral spremenjene pogoje sprejeti, če želiš nadaljevati z uporabo." + N + N +
        "6. TVEGANJA, KI JIH PRINAŠA DELO Z DISKI" + N +
        "6.1. Program dela neposredno z diski in particijami. Obnovitev slike, kloniranje, zapis reševalnega USB in podobna dejanja PREPIŠEJO ciljni disk ali ključek, podatkov, ki so bili na njem, pa po prepisu običajno ni mogoče vrniti." + N +
        "6.2. Pred nevarnimi dejanji program prikaže, kaj bo prepisano, in zahteva potrditev. Odgovornost za izbiro pravega diska in za pregled prikazanih podatkov je izključno tvoja." + N +
        "6.3. Priporočamo: (a) po izdelavi slike vedno vključi preverjanje celovitosti; (b) sliko hrani na drugem fizičnem disku ali napravi, ne na disku, ki ga kopiraš; (c) občasno preizkusi obnovitev na testnem računalniku ali disku; (d) pred obnovitvijo odklopi diske, ki jih ne potrebuješ." + N + N +
        "7. KOMPONENTE TRETJIH OSEB IN ODPRTOKODNA PROGRAMSKA OPREMA" + N +
        "7.1. Program vključuje komponente tretjih oseb, ki so licencirane pod svojimi pogoji, med drugim: izvajalno okolje in knjižnice .NET (Microsoft, licenca MIT), YARA (VirusTotal, licenca BSD-3-Clause) in HollowsHunter (hasherezade, licenca BSD-2-Clause) za iskanje zlonamerne kode ter lastniška pravila in orodja za skeniranje." + N +
        "7.2. Ta pogodba ne omejuje pravic, ki jih imaš po licencah teh komponent. Njihova besedila so priložena programu (mapa DeepScan\\engines, datoteka LICENSES.txt)." + N + N +
        "8. IZJAVA O JAMSTVU" + N +
        "8.1. Avtor si prizadeva za zanesljivo delovanje programa, vendar ga ne more zagotoviti za vse različne konfiguracije strojne in programske opreme. V največjem obsegu, ki ga dopušča zakon, je program na voljo »kot je« in »kot je na voljo«, brez izrecnih ali implicitnih jamstev, vključno z jamstvom za primernost za določen namen, neprekinjeno delovanje in brezhibnost." + N +
        "8.2. Program ni nadomestilo za strokovno svetovanje o varnosti podatkov. Rezultatov skeniranja zlonamerne kode ni mogoče razumeti kot zagotovilo, da računalnik ni okužen." + N + N +
        "9. OMEJITEV ODGOVORNOSTI" + N +
        "9.1. V največjem obsegu, ki ga dopušča zakon, Avtor ne odgovarja za posredno, posledično, naključno ali kazensko škodo, izgubo podatkov, izgubljeni dobiček, prekinitev poslovanja ali stroške nadomestnega blaga, ki nastanejo z uporabo ali nezmožnostjo uporabe programa, tudi če je bil na možnost take škode opozorjen." + N +
        "9.2. Kjer zakon izključitev ali omejitev odgovornosti ne dopušča, se ta določila uporabljajo le v obsegu, ki ga zakon dopušča." + N + N +
        "10. PRAVICE POTROŠNIKOV" + N +
        "10.1. Če program uporabljaš kot potrošnik po pravu Evropske unije ali Republike Slovenije, ti nobena določba te pogodbe ne odvzema ali omejuje pravic, ki jih po prisilnih predpisih ne moreš izgubiti, zlasti pravic iz Zakona o varstvu potrošnikov in Direktive (EU) 2019/770 o digitalnih vsebinah (skladnost digitalne vsebine, obveščanje o posodobitvah in pravna sredstva)." + N +
        "10.2. Če se katero določilo te pogodbe izkaže za nepošteno v razmerju do potrošnika, to določilo ne zavezuje, pogodba v ostalem ostane v veljavi." + N + N +
        "11. TRAJANJE IN PRENEHANJE" + N +
        "11.1. Licenca velja, dokler jo spoštuješ. Preneha samodejno, če kršiš katero od določb te pogodbe, zlasti odstavka 2 ali 3." + N +
        "11.2. Program lahko kadarkoli odstraniš (Nastavitve > Aplikacije > Aether Backup Pro). Odstranitev ne izbriše tvojih slik, varnostnih kopij, nastavitev ali zgodovine." + N +
        "11.3. Ob prenehanju licence moraš prenehati uporabljati program in izbrisati vse kopije. Določila, ki po naravi stvari veljajo tudi po prenehanju (4, 6, 8, 9, 12), ostanejo v veljavi." + N + N +
        "12. SPLOŠNE DOLOČBE" + N +
        "12.1. Za to pogodbo velja pravo Republike Slovenije, brez upoštevanja kolizijskih pravil. Za reševanje sporov je pristojno stvarno pristojno sodišče v Sloveniji; za potrošnike ostane v veljavi pristojnost, ki jo določajo prisilni predpisi." + N +
        "12.2. Če je katero določilo te pogodbe ali njen del neveljaven ali neizvršljiv, to ne vpliva na veljavnost ostalih določil." + N +
        "12.3. Ta pogodba je celotni dogovor med strankama glede programa in nadomešča vse predhodne dogovore o tej zadevi. Spremembe so veljavne le v pisni obliki ali z novo sprejeto različico pogodbe." + N + N +
        "Z izbiro »Sprejemam« potrjuješ, da si to pogodbo prebral in se z njo strinjaš.";

    /// <summary>
    /// Twelve short sections of usage terms that supplement the licence; the heading line carries
    /// the same revision label as the other two texts, so a new revision means updating all three
    /// headings. Section 2 describes what the installer needs administrator rights for, and section
    /// 4 describes confirmation before overwriting, but nothing in this code checks or enforces
    /// either. Section 12 names the same host that Program.Site uses by default, and the
    /// AETHER_SETUP_SITE override does not change this text.
    /// </summary>
    public const string Terms =
        "POGOJI UPORABE IN ODGOVORNA UPORABA" + N +
        "Aether Backup Pro - različica 1.1" + N + N +
        "Ti pogoji dopolnjujejo licenčno pogodbo in pojasnjujejo, kaj lahko od programa pričakuješ in kaj je tvoja odgovornost." + N + N +
        "1. NAMEN PROGRAMA" + N +
        "Aether Backup Pro je orodje za izdelavo slik diskov, varnostno kopiranje datotek, kloniranje diskov, obnovitev sistema, izdelavo reševalnih medijev (USB, ISO), iskanje zlonamerne kode in obnovo izbrisanih podatkov. Program ni protivirusni program v polnem pomenu in ne nadomešča stalne zaščite v realnem času." + N + N +
        "2. SKRBNIŠKE PRAVICE" + N +
        "Program potrebuje skrbniške pravice za neposreden dostop do diskov, za ustvarjanje senčnih kopij (VSS) in za pisanje reševalnih ključkov. Skrbniške pravice uporablja samo za ta namen. Namestitveni program jih potrebuje za pisanje v mapo na disku C: in za vnos v register (seznam nameščenih aplikacij)." + N + N +
        "3. VARNA UPORABA - PRIPOROČILA" + N +
        "3.1. Pravilo 3-2-1: hrani vsaj tri kopije podatkov, na dveh različnih vrstah medijev, od katerih je ena zunaj hiše ali v drugem prostoru." + N +
        "3.2. Sliko sistema vedno shrani na drug fizični disk, ne na disk, ki ga kopiraš. Če se ta disk pokvari, bo pokvarjena tudi kopija." + N +
        "3.3. Po vsaki pomembni kopiji uporabi preverjanje celovitosti. Program primerja vsak blok slike z zapisanim izvlečkom, tako da veš, ali je kopija berljiva." + N +
        "3.4. Občasno preizkusi obnovitev. Kopija, ki je nisi nikoli preizkusil, je le upanje, ne varnost." + N +
        "3.5. Če slike šifriraš z geslom, geslo shrani na varno mesto, ločeno od slike. Brez gesla šifrirane slike ni mogoče obnoviti - niti Avtor ne more pomagati." + N + N +
        "4. DEJANJA, KI PREPIŠEJO PODATKE" + N +
        "Obnovitev slike, kloniranje in zapis reševalnega ključka izbrišejo vse podatke na ciljnem disku ali ključku. Program vedno prikaže, kaj bo prepisano, in zahteva izrecno potrditev (pri obnovitvi vpis potrditvenega besedila). Preveri številko in ime diska - napačna izbira pomeni nepovratno izgubo podatkov." + N + N +
        "5. UPORABA NA TUJIH NAPRAVAH (SERVIS)" + N +
        "Če program uporabljaš za stranke ali tretje osebe, moraš pred delom pridobiti njihovo dovoljenje, jih obvestiti o tem, katere podatke kopiraš in kam jih shraniš, ter poskrbeti za varno hrambo in izbris kopij po dogovorjenem roku. Odgovornost za zakonito obdelavo teh podatkov nosiš ti (oziroma podjetje, za katerega delaš)." + N + N +
        "6. ISKANJE ZLONAMERNE KODE" + N +
        "Iskalnik uporablja pravila in orodja tretjih oseb. Kot vsak tak program lahko zamudi zlonamerno kodo (lažno negativen rezultat) ali označi neškodljivo datoteko (lažno pozitiven rezultat). Ne brisi sistemskih datotek samo na podlagi rezultata skeniranja, ne da bi preveril, kaj je označeno." + N + N +
        "7. OBNOVA IZBRISANIH PODATKOV" + N +
        "Uspešnost obnove je odvisna od tega, ali so bili podatki že prepisani. Ne zagotavljamo, da bo mogoče obnoviti vse ali določene datoteke. Za pomembne podatke po izbrisu takoj prenehaj uporabljati disk." + N + N +
        "8. REŠEVALNI MEDIJ" + N +
        "Reševalni ključek ali ISO se zažene mimo nameščenega Windows in omogoča obnovitev, ko se sistem ne zažene. Za zagon s ključka mora biti v BIOS-u/UEFI omogočen zagon z USB in po potrebi izklopljen Secure Boot, če to zahteva tvoj računalnik." + N + N +
        "9. PODPORA IN DOSTOPNOST" + N +
        "Program prejema posodobitve prek uradne spletne strani. Podpora se izvaja po načelu razumnega prizadevanja; ne zagotavljamo določenega odzivnega časa, razen če je z Avtorjem pisno dogovorjeno drugače." + N + N +
        "10. NEPRAVILNA UPORABA" + N +
        "Avtor lahko prekine ali omeji dostop do prenosa programa osebi, ki program ali spletno stran zlorablja (npr. avtomatiziran masovni prenos, poskusi vdora)." + N + N +
        "11. SPREMEMBE POGOJEV" + N +
        "Pogoje lahko Avtor posodobi. Trenutno veljavna različica je vedno prikazana ob namestitvi in na spletni strani programa." + N + N +
        "12. STIK" + N +
        "Vprašanja, prijave napak in zahteve v zvezi s temi pogoji pošlji prek kontaktnih podatkov na spletni strani setup-downloads.example.";

    /// <summary>
    /// Thirteen sections, several of which describe the installer code directly and must stay true
    /// to Engine. Section 2.2 says only the download host is contacted, for the archive and its
    /// SHA-256 file, which matches the two requests built from Program.ZipUrl and Program.HashUrl.
    /// Section 3.1 lists the User-Agent, which Download sets. Section 9 says a package with a
    /// differing digest is refused, which Download enforces. Adding another network request, or
    /// sending machine or user details, would make this notice inaccurate.
    /// </summary>
    public const string Privacy =
        "OBVESTILO O ZASEBNOSTI IN VARSTVU OSEBNIH PODATKOV" + N +
        "Aether Backup Pro - različica 1.1" + N + N +
        "To obvestilo pojasnjuje, katere podatke obdelujeta namestitveni program in program Aether Backup Pro, zakaj, kako dolgo in kakšne pravice imaš v skladu z Uredbo (EU) 2016/679 (GDPR) in Zakonom o varstvu osebnih podatkov (ZVOP-2)." + N + N +
        "1. UPRAVLJAVEC" + N +
        "Upravljavec podatkov, ki nastanejo pri prenosu namestitvenega programa s spletne strani, je Avtor programa. Kontaktni podatki so objavljeni na spletni strani setup-downloads.example." + N + N +
        "2. KAKO DELUJE PROGRAM IN KAJ SE POŠILJA" + N +
        "2.1. Program Aether Backup Pro deluje lokalno na tvojem računalniku. Slike diskov, varnostne kopije, nastavitve in zgodovina ostanejo na tvojih diskih. Program med običajnim delom ne pošilja vsebine diskov ali datotek v splet in ne vsebuje telemetrije ali sledenja uporabi." + N +
        "2.2. Namestitveni program se poveže samo s strežnikom setup-downloads.example, s katerega prenese namestitveni paket (AetherBackupPro-Setup.zip) in datoteko s podpisom SHA-256. Namestitveni program ne pošilja imena računalnika, imena uporabnika, seznama programov, datotek ali drugih osebnih podatkov." + N + N +
        "3. KATERI PODATKI NASTANEJO PRI PRENOSU" + N +
        "3.1. Pri prenosu s spletne strani nastanejo običajni podatki o zahtevi: tvoj naslov IP, čas zahteve, naslov prenesene datoteke, količina prenesenih podatkov in vrsta odjemalca (User-Agent)." + N +
        "3.2. Te podatke obdeluje ponudnik gostovanja (Cloudflare, Inc.) kot obdelovalec za Avtorja, za omogočanje prenosa, varnost in preprečevanje zlorab." + N + N +
        "4. NAMEN IN PRAVNA PODLAGA" + N +
        "Namen: omogočiti prenos programa, zagotoviti delovanje in varnost strežnika ter preprečevati zlorabe. Pravna podlaga: zakoniti interes upravljavca (točka (f) prvega odstavka 6. člena GDPR) - zagotavljanje delovanja in varnosti storitve. Tvoje pravice in svoboščine zaradi te obdelave niso prizadete, saj gre za minimalne tehnične podatke." + N + N +
        "5. PREJEMNIKI IN PRENOSI V TRETJE DRŽAVE" + N +
        "Prejemnik: ponudnik gostovanja Cloudflare, Inc. (ZDA), ki ima omrežje strežnikov po vsem svetu. Prenos v ZDA je urejen z ustreznimi zaščitnimi ukrepi (standardne pogodbene klavzule in/ali Okvir EU-ZDA za varstvo podatkov, če je ponudnik nanj vpisan). Podatkov ne prodajamo in jih ne posredujemo drugim." + N + N +
        "6. ROK HRAMBE" + N +
        "Dnevniki zahtev pri ponudniku gostovanja se hranijo omejen čas, ki ga določa ponudnik (običajno nekaj dni do nekaj tednov), nato se samodejno izbrišejo. Avtor podatkov iz prenosov ne hrani dlje in jih ne uporablja za profiliranje." + N + N +
        "7. PODATKI, KI JIH OBDELUJEŠ Z UPORABO PROGRAMA" + N +
        "7.1. Vsebina slik in kopij je tvoja. Avtor do nje nima dostopa in je ne obdeluje. Za osebne podatke tretjih oseb, ki jih kopiraš (npr. podatki strank), si upravljavec ali obdelovalec ti, in zanje veljajo tvoje obveznosti po GDPR." + N +
        "7.2. Šifrirane slike varuje geslo, ki ga določiš ti. Avtor gesla ne hrani in slik ne more odkleniti." + N + N +
        "8. ZAHTEVANA DOVOLJENJA V OPERACIJSKEM SISTEMU" + N +
        "Skrbniške pravice (UAC), dostop do diskov, senčna kopija (VSS), zapis v register za odstranitev in ustvarjanje bližnjice na namizju. Dovoljenja se uporabljajo izključno za delovanje programa." + N + N +
        "9. VARNOST" + N +
        "Prenos poteka po šifrirani povezavi (HTTPS). Namestitveni program preveri podpis SHA-256 prenesenega paketa in ga zavrne, če se ne ujema z objavljenim. Program ni podpisan z digitalnim potrdilom izdajatelja, zato lahko Windows SmartScreen ali protivirusni program prikaže opozorilo; podpis SHA-256 na spletni strani ti omogoča neodvisno preverjanje." + N + N +
        "10. TVOJE PRAVICE" + N +
        "Imaš pravico do dostopa do podatkov (15. člen GDPR), popravka (16.), izbrisa (17.), omejitve obdelave (18.), prenosljivosti (20.) in ugovora (21.). Uveljavljaš jih z zahtevo Avtorju prek kontaktnih podatkov na spletni strani. Ker Avtor iz prenosov ne hrani podatkov, po katerih bi te lahko neposredno identificiral, bo za obravnavo zahteve morda potrebna dodatna informacija (npr. približen čas prenosa)." + N + N +
        "11. PRITOŽBA" + N +
        "Če meniš, da je obdelava tvojih podatkov v nasprotju z zakonodajo, imaš pravico do pritožbe pri nadzornem organu: Informacijski pooblaščenec Republike Slovenije, Dunajska cesta 22, 1000 Ljubljana, www.ip-rs.si." + N + N +
        "12. OTROCI" + N +
        "Program ni namenjen otrokom, mlajšim od 15 let, in podatkov o njih namenoma ne zbira." + N + N +
        "13. SPREMEMBE OBVESTILA" + N +
        "Obvestilo lahko posodobimo, če se spremeni način obdelave ali zakonodaja. Veljavna različica je vedno prikazana ob namestitvi in objavljena na spletni strani programa.";
}
