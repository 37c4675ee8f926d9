/*
 * Builds, on first use, one shared table of the launcher's on-screen texts, where each string key
 * maps to a Row carrying that key and one text for each of six languages. The first read of
 * Instance makes the runtime initialise NestedDB, which runs the private constructor. That
 * constructor calls AddRow once per key, and AddRow appends to the two parallel lists rowIDs and
 * Rows in step. After that, GetRow is the lookup path: it checks that the key is present, takes
 * its index in rowIDs and returns the Row at the same index in Rows, or logs an error and returns
 * null when the key is absent. Both lists are public, so they stay aligned only while outside code
 * leaves them alone.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Translations
{
    /// <summary>
    /// Sealed singleton table of launcher texts, one Row per key with a text in each of six
    /// languages. The private constructor and the nested holder below keep the whole program on a
    /// single instance.
    /// </summary>
    public sealed class Patchkit : DB
    {    //this class contains a list of Rows and rowIDs
        /// <summary>
        /// The property gives no protection of its own. Both get and set reach the public _rowIDs
        /// field, and a set replaces the list outright. GetRow only works while this list and Rows
        /// stay the same length and in the same order.
        /// </summary>
        public List<string> rowIDs
        {    //list of all of the row IDs. ex: "title"
            // Hands out the backing list itself rather than a copy, so an Add or Remove made
            // through the returned reference changes the table and can break the index match with
            // Rows.
            get { return _rowIDs; }

            // Once null is assigned, the next GetRow call throws NullReferenceException at
            // Contains instead of logging a missing key, because that check needs a list to
            // search.
            set { _rowIDs = value; }
        }
        /// <summary>
        /// Runs parallel to rowIDs: Rows[i] is the row whose key is rowIDs[i]. Adding to or
        /// removing from one list without the other makes GetRow hand back the wrong row, or throw
        /// once the index passes the end of Rows.
        /// </summary>
        public List<Row> Rows = new List<Row>();    //list of all of the Rows.
        /// <summary>
        /// Backing list for rowIDs. It is filled only through AddRow in the constructor, so its
        /// order is the order of the AddRow calls.
        /// </summary>
        public List<string> _rowIDs = new List<string>();
        /// <summary>
        /// Builds every row in one pass. Nothing here checks that a key is unique. If a key is
        /// added twice, both entries stay in the lists, but GetRow only ever reaches the first one,
        /// because IndexOf returns the first match.
        /// </summary>
        private Patchkit()
        {

            // Every AddRow call must pass all six language texts by name. The named arguments let
            // the calls keep a fixed language order, and an argument cannot land in the wrong
            // language even if the parameter list is reordered.
            AddRow
            (
                ID: "title",
                en: "KOLOSSUS LAUNCHER",
                fr: "KOLOSSUS LAUNCHER",
                es: "KOLOSSUS LAUNCHER",
                it: "KOLOSSUS LAUNCHER",
                pl: "KOLOSSUS LAUNCHER",
                pt: "KOLOSSUS LAUNCHER"
            );
            // The names in these texts are the same in all six languages and only the role words
            // are translated, so changing a name means editing six strings.
            AddRow
            (
                ID: "credits",
                en: "Code: MelbeLio - Design: Beltator",
                fr: "Code: MelbeLio - Design: Beltator",
                es: "Código: MelbeLio - Diseño: Beltator",
                it: "Codice: MelbeLio - Design: Beltator",
                pl: "Kod: MelbeLio - Design: Beltator",
                pt: "Código: MelbeLio - Design: Beltator"
            );
            // Stored under its own key, separate from "noCon_firewallWarning" further down. A
            // screen can show this short line or the longer text, and each is edited on its own.
            AddRow
            (
                ID: "noConnexion",
                en: "Impossible to establish a connection to the Internet",
                fr: "Impossible d'établir une connexion à internet",
                es: "Imposible establecer conexión con Internet",
                it: "Impossibile stabilire alcuna connessione a Internet",
                pl: "Nie można nawiązać połączenia z internetem",
                pt: "Impossível estabelecer conexão com a Internet"
            );
            // A short progress line with no token, so it is shown exactly as stored; any extra
            // detail next to it is added outside this table.
            AddRow
            (
                ID: "connecting",
                en: "Retrieving data",
                fr: "Obtention des données",
                es: "Obteniendo datos",
                it: "Recupero dati",
                pl: "Pobieranie danych",
                pt: "Obtendo dados"
            );

            // Each of the six texts is one whole sentence with no token or line break, so it can
            // be placed in a label without any replacement step first.
            AddRow
            (
                ID: "unavailable",
                en: "This game is not available for your computer at the moment",
                fr: "Ce jeu n'est pas disponible pour votre ordinateur pour le moment",
                es: "Este juego no está disponible para tu ordenador en estos momentos",
                it: "Questo gioco al momento non è disponibile per il tuo computer",
                pl: "Ta gra nie jest w tym momencie dostępna dla twojego komputera",
                pt: "Este jogo não está disponível para o seu computador no momento."
            );

            // The single "\n" puts the question on its own second line in every language, so a
            // dialog showing this text gets two lines with the question last.
            AddRow
            (
                ID: "uninstalled",
                en: "This game isn't installed in your computer\nDo you wish to install it?",
                fr: "Ce jeu n'est pas installé sur votre ordinateur\nSouhaitez vous l'installer ?",
                es: "Este juego no está instalado en tu ordenador\n¿Quieres instalarlo ahora?",
                it: "Questo gioco non è installato nel tuo computer\nDesideri installarlo?",
                pl: "Ta gra nie jest zainstalowana na twoim komputerze\nCzy chcesz ją zainstalować?",
                pt: "Este jogo não está instalado no seu computador.\nVocê deseja instalá-lo?"
            );
            // Every language ends this text with a colon and holds no token, unlike the version
            // texts that use {cur}, so any value meant to follow the colon is added outside this
            // table.
            AddRow
            (
                ID: "updated",
                en: "Your game is updated to the latest version\nInstalled version:",
                fr: "Votre jeu est à jour.\nVersion installée :",
                es: "Tu juego está actualizado a la última versión\nVersión actual:",
                it: "Il tuo gioco è aggiornato all'ultima versione\nVersione attuale:",
                pl: "Twoja gra jest zaktualizowana do najnowszej wersji\nBieżąca wersja:",
                pt: "Seu jogo está atulizado na última versão\nVersão atual:"
            );
            // A plain statement with no version numbers. The numbers live in the separate
            // "obsoleteCurLat" row, so a screen can show either line alone or both together.
            AddRow
            (
                ID: "obsolete",
                en: "You're not running the latest version",
                fr: "Vous n'utilisez pas la dernière version",
                es: "No estás usando la última versión",
                it: "Non stai eseguendo l'ultima versione",
                pl: "Nie masz najnowszej wersji",
                pt: "Você não está rodando a última versão"
            );
            // The tokens {cur} and {lat} are spelled the same in every language, so a screen that
            // swaps them for version numbers by token works for all six texts. Renaming a token in
            // one language only would leave that raw token showing on screen.
            AddRow
            (
                ID: "obsoleteCurLat",
                en: "Current: {cur} → Latest: {lat}",
                fr: "Actuelle : {cur} → Dernière : {lat}",
                es: "Actual: {cur} → Última: {lat}",
                it: "Versione attuale: {cur} → Versione più recente: {lat}",
                pl: "Bieżąca: {cur} → Najnowsza: {lat}",
                pt: "Atual: {cur} → Última: {lat}"
            );

            // Ends without a version number or token in every language, so any version shown with
            // it is added outside this table, unlike "installing", which carries {lat} inside the
            // text.
            AddRow
            (
                ID: "downloading",
                en: "Downloading version",
                fr: "Téléchargement version",
                es: "Descargando versión",
                it: "Download della versione - in corso",
                pl: "Pobieranie wersji",
                pt: "Baixando versão"
            );
            // Uses the same {lat} token as "obsoleteCurLat" and "quitAndInstall", so the same
            // latest-version value can fill all three. The token has to stay spelled exactly as it
            // is in each language.
            AddRow
            (
                ID: "installing",
                en: "Installation in progress ({lat}). This may take several minutes.",
                fr: "Installation en cours ({lat}). Cela peut prendre quelques minutes.",
                es: "Instalación en curso {lat}. Esto puede tardar varios minutos.",
                it: "Istallazione in corso ({lat}). Questo processo potrebbe durare alcuni minuti.",
                pl: "Instalacja w toku ({lat}). Może to zająć kilka minut.",
                pt: "Instalação em andamento ({lat}). Isso pode demorar vários minutos."
            );
            // Plain completion notice without tokens. Its key shares its start with "installing"
            // and "installFinish", but GetRow compares whole strings, so each of these keys
            // reaches its own Row.
            AddRow
            (
                ID: "installed",
                en: "Installation finished",
                fr: "Installation terminée",
                es: "Instalación finalizada",
                it: "Installazione terminata con successo",
                pl: "Instalacja zakończona",
                pt: "Instação concluída"
            );

            // As with each row here, the position of this call only fixes the row's index in the
            // two lists. Moving the call up or down changes no lookup, since GetRow finds rows by
            // key.
            AddRow
            (
                ID: "beta",
                en: "You're using an unpublished version of the game",
                fr: "Vous utilisez une version non publiée du jeu",
                es: "Estás usando una versión no publicada del juego",
                it: "Stai attualmente giocando a una versione non pubblicata del gioco",
                pl: "Używasz nieopublikowanej wersji gry",
                pt: "Você está usando uma versão não publicada do jogo"
            );
            // Speaks only of the download. Other failures have their own keys further down, such
            // as "downloadIncomplete" and "dataSecurity_Error", so each message is picked by the
            // key the caller passes.
            AddRow
            (
                ID: "error",
                en: "An error has occurred during the download",
                fr: "Une erreur s'est produite pendant le téléchargement",
                es: "Ha ocurrido un error durante la descarga",
                it: "Si è verificato un errore durante la fase di download",
                pl: "Podczas pobierania wystąpił błąd",
                pt: "Um erro ocorreu durante o download"
            );

            // Texts can hold escaped quotes and "\n" line breaks. Each "\n" starts a new line on
            // screen, so adding or removing one changes the layout of the dialog.
            AddRow
             (
                ID: "deprecated",
                en: "Please update Kolossus",
                fr: "Merci de mettre à jour Kolossus",
                es: "Por favor actualiza Kolossus",
                it: "Per favore, aggiorna il \"Kolossus Launcher\"",
                pl: "Proszę zaktualizować Kolossusa",
                pt: "Por favor, atualize o Kolossus"
             );

            //buttons:

            AddRow
             (
                ID: "refresh",
                en: "REFRESH",
                fr: "ACTUALISER",
                es: "REFRESCAR",
                it: "RICARICA",
                pl: "ODŚWIEŻ",
                pt: "ATUALIZAR"
             );
            // Button caption written in capitals in every language, like the other button keys
            // around it, so the casing comes from the stored text and not from any formatting step
            // in this table.
            AddRow
             (
                ID: "play",
                en: "PLAY",
                fr: "JOUER",
                es: "JUGAR",
                it: "GIOCA",
                pl: "GRAJ",
                pt: "JOGAR"
             );
            // The key "install" differs from "installed", "installing" and "installFinish" only in
            // its ending. Lookups compare the whole string, so each of these returns its own Row.
            AddRow
             (
                ID: "install",
                en: "INSTALL",
                fr: "INSTALLER",
                es: "INSTALAR",
                it: "INSTALLA",
                pl: "INSTALUJ",
                pt: "INSTALAR"
             );
            // This call opens its argument list on the same line as AddRow, unlike most calls
            // here. The layout has no effect, and the named arguments still bind each text to its
            // language slot.
            AddRow(
                ID: "uninstall",
                en: "UNINSTALL",
                fr: "DÉSINSTALLER",
                es: "DESINSTALAR",
                it: "DISINSTALLA",
                pl: "ODINSTALUJ",
                pt: "DESINSTALAR"
             );
            // The French caption is three words long while most others are one, so a button sized
            // to the English word has to fit a much longer text in some languages.
            AddRow
            (
                ID: "update",
                en: "UPDATE",
                fr: "METTRE À JOUR",
                es: "ACTUALIZAR",
                it: "AGGIORNA",
                pl: "ZAKTUALIZUJ",
                pt: "ATUALIZAR"
            );
            // A single-word capitalised caption in each language, with no token or line break, so
            // it fits a one-line button label as stored.
            AddRow
            (
                ID: "repair",
                en: "REPAIR",
                fr: "RÉPARER",
                es: "REPARAR",
                it: "RIPARA",
                pl: "NAPRAW",
                pt: "REPARAR"
            );
            // Asked as a question in every language. The answer captions are not part of this
            // text: "yes", "no" and "cancel" are separate rows further down.
            AddRow
            (
                ID: "uninstallCheck",
                en: "Are you sure you want to uninstall this game data files?",
                fr: "Êtes-vous sûr de vouloir désinstaller ces fichiers de jeu ?",
                es: "¿Estás seguro de querer desinstalar los datos de este juego?",
                it: "Sei sicuro di voler disinstallare i file di dati del gioco?",
                pl: "Czy na pewno chcesz odinstalować pliki danych tej gry?",
                pt: "Você tem certeza que deseja desinstalar os dados deste jogo?"
            );
            // Heading in capitals, while the related "passwordErr" and "passwordCheck" texts below
            // are in sentence case. Each key stores its text exactly as it is to be shown.
            AddRow
            (
                ID: "passwordAsk",
                en: "PASSWORD REQUIRED",
                fr: "MOT DE PASSE REQUIS",
                es: "CONTRASEÑA REQUERIDA",
                it: "PASSWORD RICHIESTA",
                pl: "WYMAGANE HASŁO",
                pt: "SENHA NECESSÁRIA"
            );
            // Stored apart from "passwordAsk", so the error line and the heading can be shown
            // together or swapped without either text affecting the other.
            AddRow
            (
                ID: "passwordErr",
                en: "Password mismatch",
                fr: "Erreur de mot de passe",
                es: "Contraseña incorrecta",
                it: "Corrispondenza della password inserita - errata",
                pl: "Nieprawidłowe hasło",
                pt: "Senha incorreta"
            );
            // The three password keys share the "password" prefix but are separate rows. There is
            // no lookup by prefix, so each is fetched by its full key.
            AddRow
            (
                ID: "passwordCheck",
                en: "Validate",
                fr: "Valider",
                es: "Validar",
                it: "Convalidata",
                pl: "Prawidłowe",
                pt: "Validar"
            );
            // Capitalised heading. Its key differs from the shorter "language" row further down,
            // and both rows exist, so the caller chooses between the full heading and the short
            // label by key.
            AddRow
            (
                ID: "languageSelection",
                en: "LANGUAGE SELECTION",
                fr: "SELECTION DE LA LANGUE",
                es: "SELECCIÓN DE IDIOMA",
                it: "SELEZIONA LA LINGUA",
                pl: "WYBÓR JĘZYKA",
                pt: "SELEÇÃO DE IDIOMA"
            );

            AddRow(
                ID: "cancelDownload",
                en: "All downloaded data will be lost.\nHowever, you will keep the latest version you had installed.\nCancel anyways?",
                fr: "Toute les données téléchargées vont être perdues.\nCependant, vous conserverez la dernière version installée.\nAnnuler quand même ?",
                es: "Todos los datos descargados se perderán.\nSin embargo, mantendrás la última versión que hubieras instalado.\n¿Cancelar de todos modos?",
                it: "Tutti i dati scaricati andranno persi.\nTuttavia verrà mantenuta comunque l'ultima versione installata.\nAnnullare ugualmente?",
                pl: "Wszystkie pobrane dane zostaną\u00A0utracone.\nZachowana zostanie najnowsza wersja, która była zainstalowana.\nCzy anulować mimo to?",
                pt: "Todos os dados baixados serão perdidos.\nNo entanto, você irá manter a última versão que você instalou.\nCancelar de qualquer forma?"
                );
            // The number of "\n" breaks differs between languages here. English has two and shows
            // three lines, while the Italian text has one and shows two, so a dialog for this key
            // has to cope with either count.
            AddRow(
                ID: "cancelInstall",
                en: "All downloaded data will be lost.\nThe previously installed version should be restored, but data might not be retrievable.\nCancel anyways?",
                fr: "Toute les données téléchargées vont être perdues.\nL'installation précédente devrait être restaurée, cependant des données peuvent être perdues.\nAnnuler quand même ?",
                es: "Todos los datos descargados se perderán.\nLa versión anterior debería restaurarse, pero los datos pueden no recuperarse.\nCancelar de todos modos?",
                it: "Questo annullerà l'installazione. Tutti i dati scaricati andranno persi. La versione installata in precedenza dovrebbe essere ripristinata, ma i dati potrebbero non essere recuperabili.\nAnnullare comunque?",
                pl: "Wszystkie pobrane dane zostaną\u00A0utracone.\nPoprzednio zainstalowana wersja powinna zostać przywrócona, ale dane mogą\u00A0nie być możliwe do odzyskania.\nCzy anulować mimo to?",
                pt: "Isso irá cancelar a instalação. Todos os dados baixados serão perdidos.\nA versão previamente instalada deverá ser restaurada, mas os dados podem não ser recuperáveis.\nCancelar de qualquer forma?"
                );
            // Three sentences separated by two "\n" breaks in each language. It has the same
            // structure as "uninstallFinish" below, yet each is stored and changed on its own, so
            // a wording edit to one does not reach the other.
            AddRow(
                ID: "installFinish",
                en: "The game is still open.\nThe installation process needs you to close the game firstly.\nTo continue, please close the game.",
                fr: "Le jeu est toujours ouvert.\nL'installation nécessite que vous fermiez le jeu avant tout.\nPour continuer, merci de fermer le jeu.",
                es: "El juego aún está abierto.\nEl proceso de instalación necesita que lo cierres primero.\nPara continuar, por favor cierra el juego.",
                it: "Il gioco è ancora aperto.\nIl processo di installazione richiede innanzitutto la chiusura del gioco.\nPer continuare, chiudi il gioco.",
                pl: "Gra jest nadal uruchomiona.\nProces instalacji wymaga, aby gra została najpierw wyłączona.\nAby kontynuować, proszę wyłącz grę.",
                pt: "O jogo ainda está aberto.\nO processo de instalação precisa que você primeiramente feche o jogo.\nPara continuar, por favor, feche o jogo."
                );
            // Same three-line layout as "installFinish", with only the middle line naming the
            // uninstall. The table keeps the two as full independent texts rather than filling a
            // shared token.
            AddRow(
                ID: "uninstallFinish",
                en: "The game is still open.\nThe uninstallation needs you to close the game firstly.\nTo continue, please close the game.",
                fr: "Le jeu est toujours ouvert.\nLa désinstallation nécessite que vous fermiez le jeu avant tout.\nPour continuer, merci de fermer le jeu.",
                es: "El juego aún está abierto.\nLa desisnstalación necesita que lo cierres primero.\nPara continuar, por favor cierra el juego.",
                it: "Il gioco è ancora aperto.\nLa disinstallazione richiede innanzitutto la chiusura del gioco.\nPer continuare, chiudi il gioco.",
                pl: "Gra jest nadal uruchomiona.\nProces dezinstalacji wymaga, aby gra została najpierw wyłączona.\nAby kontynuować, proszę wyłącz grę.",
                pt: "O jogo ainda está aberto.\nA desinstalação precisa que você primeiramente feche o jogo.\nPara continuar, por favor, feche o jogo."
                );
            // A one-line waiting message ending in three dots in every language. With no token, it
            // can stay on screen unchanged for as long as the wait lasts.
            AddRow(
                ID: "waitingCloseGame",
                en: "Waiting for the game to close completely...",
                fr: "Jeu en cours de fermeture...",
                es: "Dando tiempo al juego a terminar de cerrarse...",
                it: "In attesa che il gioco di chiuda completamente...",
                pl: "Oczekiwanie na całkowite zamknięcie gry...",
                pt: "Esperando o jogo fechar completamente..."
                );
            // {needed} and {free} are filled with megabyte counts by whoever shows this text. For
            // example, needed 2048 and free 512 reads "You need 2048 MB free and your disk has
            // only 512 MB left". The caller passes plain numbers, since the text already holds the
            // "MB" unit.
            AddRow(
                ID: "notEnoughSpace",
                en: "There isn't enough space as to install the game.\nYou need {needed} MB free and your disk has only {free} MB left.\nPlease free some space on your disk to install the game.",
                fr: "Il n'y a pas assez d'espace pour installer le jeu.\nVous avez besoin de {needed} MB de libre et votre disque ne possède que {free} MB restants.\nMerci de libérer de la place sur votre disque dur pour installer le jeu.",
                es: "No hay espacio suficiente para instalar el juego.\nNecesitas {needed} MB libres y tu disco sólo tiene {free} MB libres.\nPor favor borra algunos datos de tu disco para instalar el juego.",
                it: "-",
                pl: "Brak wystarczającej ilości miejsca na dysku do instalacji gry.\nPotrzebujesz {needed} MB miejsca, a Twój dysk ma wolnych jedynie {free} MB.\nProszę zwolnić miejsce na dysku, aby zainstalować grę.",
                pt: "Não há espaço suficiente para instalar o jogo.\nNecessitas {needed} MB livres e o teu disco só tem {free} MB livres.\nPor favor liberta algum espaço do teu disco para instalares o jogo"
                );
            // Longer companion to "noConnexion": three lines separated by two "\n" breaks in each
            // language, giving two possible causes and suggesting a retry.
            AddRow(
                ID: "noCon_firewallWarning",
                en: "The Kolossus Launcher can't stablish a connection to the Internet.\nThis can be either due to your computer not being connected or your firewall preventing the connexion.\nYou may retry later, after checking both possible causes.",
                fr: "Le Kolossus Launcher ne peut pas établir de connexion internet.\nCela peut être dû au fait que votre ordinateur n'est pas connecté ou que votre pare-feu empêche la connexion.\nVous pourrez réessayer plus tard, après avoir vérifié ces deux possibles causes.",
                es: "El Kolossus Launcher no puede conectarse a Internet.\nEsto puede ser porque tu ordenador no tenga conexión o porque tu firewall esté impidiendo la conexión.\nPuedes probar de nuevo más tarde, tras comprobar ambas posibles causas.",
                it: "Il Kolossus Launcher non riesce a stabilire una connessione a Internet.\nCiò potrebbe essere determinato dal fatto che il tuo computer non sia connesso o che il tuo firewall impedisca la connessione.\nPuoi riprovare più tardi dopo aver controllato entrambe le possibili cause.",
                pl: "Kolossus Launcher nie może nawiązać połączenia z internetem.\nMoże być to spowodowane rozłączeniem twojego komputera z siecią lub blokadą przez firewall.\nProszę spróbować ponownie, po sprawdzeniu powyższych przyczyn.",
                pt: "O Kolossus Launcher não pôde estabelecer uma conexão com a Internet.\nIsso pode ser por que seu computador não está conectado ou seu firewall está impedindo a conexão.\nVocê pode tentar mais tarde, após chacar ambas as possíveis causas."
                );
            // Short capitalised title ending in a question mark. The Spanish text opens with the
            // inverted mark "¿", so the question marks are part of each string and are not added
            // by code.
            AddRow
            (
                ID: "quitQuestion",
                en: "CLOSE?",
                fr: "FERMER ?",
                es: "¿CERRAR?",
                it: "CHIUDERE?",
                pl: "ZAMKNĄĆ?",
                pt: "FECHAR?"
            );
            // Three lines in every language, split by two "\n" breaks. It sits next to
            // "quitInstallingMSG" below, and which one appears depends only on the key the caller
            // passes, since the table holds no download or install state.
            AddRow
            (
                ID: "quitDownloadingMSG",
                en: "A download is in progress.\nIf you close now, all downloaded data will be lost.\nAre you sure you want to close Kolossus?",
                fr: "Un téléchargement est en cours.\nSi vous fermez maintenant, les données téléchargées seront perdues.\nÊtes vous sûr de vouloir fermer le Kolossus ?",
                es: "Hay una descarga en curso.\nSi cierras ahora, todos los datos descargados se perderán.\n¿Estás seguro de querer cerrar Kolossus?",
                it: "È in corso un download.\nSe chiudessi ora il launcher, tutti i dati scaricati andranno persi...\nSei sicuro di voler chiudere il Kolossus launcher?",
                pl: "Trwa pobieranie plików.\nJeśli zamkniesz teraz program, wszystkie pobrane dane zostaną utracone.\nCzy na pewno chcesz zamknąć Kolossusa?",
                pt: "Um download está em andamento.\nSe você fechar agora, todos os dados baixados serão perdidos.\nVocê tem certeza que deseja fechar o Kolossus?"
            );
            // Four lines in English through three "\n" breaks, one more than "quitDownloadingMSG",
            // because of the extra line about restoring the previous version.
            AddRow
            (
                ID: "quitInstallingMSG",
                en: "An installation is in progress.\nIf you close now, game's files may be corrupted.\nKolossus will try to restore the previous version if available.\nAre you sure you want to close Kolossus?",
                fr: "Une installation est en cours.\nSi vous fermez maintenant, les fichiers pourraient être corrompus.\nLe Kolossus essaiera de restaurer la version précédente si il y en a une.\nÊtes vous sûr de vouloir fermer le Kolossus ?",
                es: "Hay una instalación en curso.\nSi cierras ahora, los datos del juego pueden corromperse.\nKolossus tratará de abortar y deshacer la instalación.\n¿Estás seguro de querer cerrar Kolossus?",
                it: "Un'installazione è in corso.\nSe chiudessi ora il launcher, i file di gioco potrebbero corrompersi.\nIl Kolossus cercherà di ripristinare una versione precedente se disponibile.\nSei sicuro di voler chiudere il Kolossus launcher?",
                pl: "Trwa instalacja.\nJeśli zamkniesz teraz program, pliki gry mogą zostać uszkodzone.\nKolossus spróbuje przywrócić poprzednią wersję, jeśli jest dalej dostępna.\nCzy na pewno chcesz zamknąć Kolossusa?",
                pt: "Uma instalação está em andamento.\nSe você fechar agora, os dados do jogo podem se corromper.\nO Kolossus tentará restaurar a versão anterior, se disponível.\nVocê tem certeza que deseja fechar o Kolossus?"
            );
            // Sentence-case "Close" caption, separate from the capitalised "quitQuestion" title,
            // so a dialog can use both and editing one does not change the other.
            AddRow
            (
                ID: "quit",
                en: "Close",
                fr: "Fermer",
                es: "Cerrar",
                it: "Chiudi",
                pl: "Zamknij",
                pt: "Fechar"
            );
            // Like the other short answer captions down to "no", this is a single word per
            // language with no token. These rows are looked up one by one, not as a group.
            AddRow
            (
                ID: "accept",
                en: "Accept",
                fr: "Accepter",
                es: "Aceptar",
                it: "Accetta",
                pl: "Akceptuj",
                pt: "Aceitar"
            );
            // The text is identical in all six languages, yet AddRow still needs every argument,
            // since the method has no optional parameters and no fallback language.
            AddRow
            (
                ID: "ok",
                en: "OK",
                fr: "OK",
                es: "OK",
                it: "OK",
                pl: "OK",
                pt: "OK"
            );
            // A one-word caption per language. Being a separate row from "accept" and "ok", it can
            // be translated differently even where the meanings are close.
            AddRow
            (
                ID: "continue",
                en: "Continue",
                fr: "Continuer",
                es: "Continuar",
                it: "Continua",
                pl: "Kontynuuj",
                pt: "Continuar"
            );
            // Any screen that asks GetRow for "cancel" gets this same Row, so editing these texts
            // changes the caption everywhere that key is used.
            AddRow
            (
                ID: "cancel",
                en: "Cancel",
                fr: "Annuler",
                es: "Cancelar",
                it: "Annulla",
                pl: "Anuluj",
                pt: "Cancelar"
            );
            // The Spanish "Sí" carries an accent and the Italian "Si" does not. Each string is
            // stored exactly as written, and nothing in this table normalises accents or case.
            AddRow
            (
                ID: "yes",
                en: "Yes",
                fr: "Oui",
                es: "Sí",
                it: "Si",
                pl: "Tak",
                pt: "Sim"
            );
            // The last of the short answer captions. English, Spanish and Italian use the same
            // word, which is allowed, since each language slot is filled independently.
            AddRow
            (
                ID: "no",
                en: "No",
                fr: "Non",
                es: "No",
                it: "No",
                pl: "Nie",
                pt: "Não"
            );

            // The same capitalised word in all six languages; like "ok", it still has to be
            // written out six times because AddRow takes every slot.
            AddRow
            (
                ID: "changelog",
                en: "CHANGELOG",
                fr: "CHANGELOG",
                es: "CHANGELOG",
                it: "CHANGELOG",
                pl: "CHANGELOG",
                pt: "CHANGELOG"
            );
            //phone buttons
            AddRow
            (
                ID: "website",
                en: "WEBSITE",
                fr: "SITE WEB",
                es: "PÁGINA WEB",
                it: "SITO WEB",
                pl: "STRONA INTERNETOWA",
                pt: "PÁGINA DA WEB"
            );
            // Identical in all six languages. The key is the lowercase service name, and GetRow
            // must receive it in exactly that case.
            AddRow
            (
                ID: "discord",
                en: "DISCORD",
                fr: "DISCORD",
                es: "DISCORD",
                it: "DISCORD",
                pl: "DISCORD",
                pt: "DISCORD"
            );
            //phone credits
            AddRow
            (
                ID: "discord_off",
                en: "Evdevo's Code Lyoko Fangames - Official server",
                fr: "Fangames Code Lyoko d'Evdevo - Serveur officiel",
                es: "Evdevo's Code Lyoko FanGames - Servidor Oficial",
                it: "Evdevo's Code Lyoko Fangames - Server ufficiale",
                pl: "Evdevo's Code Lyoko Fangames - Oficjalny serwer",
                pt: "Evdevo's Code Lyoko FanGames - Servidor Oficial"
            );
            // Shares the "discord" prefix with "discord_off" but is its own row. The underscore is
            // just part of the key string, not a separator that GetRow reads.
            AddRow
            (
                ID: "discord_help",
                en: "IFSCL: Help - Fan server",
                fr: "IFSCL: Help - Serveur de fans",
                es: "IFSCL: Help - Servidor fan",
                it: "IFSCL: Help - Fan server",
                pl: "IFSCL: Help - Serwer fanowski",
                pt: "IFSCL: Help - Servidor de Fãs"
            );
            // Identical service name in each language, kept as a row so the label is fetched by
            // key like every other text, even though no translation differs.
            AddRow
            (
                ID: "youtube",
                en: "YOUTUBE",
                fr: "YOUTUBE",
                es: "YOUTUBE",
                it: "YOUTUBE",
                pl: "YOUTUBE",
                pt: "YOUTUBE"
            );
            // The "FR" suffix is the same in every language and is not swapped for the reader's
            // language. Only the Spanish text translates the word "forum".
            AddRow
            (
                ID: "forum",
                en: "FORUM FR",
                fr: "FORUM FR",
                es: "FORO FR",
                it: "FORUM FR",
                pl: "FORUM FR",
                pt: "FORUM FR"
            );
            // Identical in all six languages; as with the other service names, AddRow receives the
            // same string six times.
            AddRow
            (
                ID: "facebook",
                en: "FACEBOOK",
                fr: "FACEBOOK",
                es: "FACEBOOK",
                it: "FACEBOOK",
                pl: "FACEBOOK",
                pt: "FACEBOOK"
            );
            // Another untranslated service label. Its key is the lowercase name, matched
            // case-sensitively by the Contains and IndexOf lookups.
            AddRow
            (
                ID: "reddit",
                en: "REDDIT",
                fr: "REDDIT",
                es: "REDDIT",
                it: "REDDIT",
                pl: "REDDIT",
                pt: "REDDIT"
            );
            // Capitalised label with the adjective translated in each language. The Spanish text
            // carries accented capitals such as "Ú" and "Á", stored as written.
            AddRow
            (
                ID: "trailer",
                en: "LATEST TRAILER",
                fr: "DERNIER TRAILER",
                es: "ÚLTIMO TRÁILER",
                it: "TRAILER PIÙ RECENTE",
                pl: "NAJNOWSZY TRAILER",
                pt: "ÚLTIMO TRAILER"
            );

            // Heading-style label in capitals. It and "pluginsFolder" below both end in "Folder",
            // but each is a separate row and nothing links them.
            AddRow
            (
                ID: "installationFolder",
                en: "INSTALLATION FOLDER",
                fr: "DOSSIER D'INSTALLATION",
                es: "CARPETA DE INSTALACIÓN",
                it: "CARTELLA DI INSTALLAZIONE",
                pl: "FOLDER INSTALACYJNY",
                pt: "LOCAL DE INSTALAÇÃO"
            );
            // Holds only the short caption. The longer texts are the rows whose keys start with
            // "pluginsFolder_", each fetched by its own full key.
            AddRow
            (
                ID: "pluginsFolder",
                en: "PLUGINS FOLDER",
                fr: "DOSSIER DES PLUGINS",
                es: "CARPETA DE PLUGINS",
                it: "CARTELLA DEI PLUGINS",
                pl: "FOLDER WTYCZEK",
                pt: "LOCAL DE PLUGINS"
            );
            // Short capitalised label. "languageSelection" above holds the longer heading, and the
            // two are looked up independently.
            AddRow
            (
                ID: "language",
                en: "LANGUAGE",
                fr: "LANGUE",
                es: "IDIOMA",
                it: "LINGUA",
                pl: "JĘZYK",
                pt: "IDIOMA"
            );
            // Capitalised label. The sentence-case "settings" row further down is a separate text,
            // even where, as in Spanish and Portuguese, the two translate to the same word.
            AddRow
            (
                ID: "options",
                en: "OPTIONS",
                fr: "OPTIONS",
                es: "OPCIONES",
                it: "OPZIONI",
                pl: "OPCJE",
                pt: "OPÇÕES"
            );
            // Four lines per language through three "\n" breaks. The French text uses a
            // typographic apostrophe in "d’informations" while its other apostrophes are straight,
            // so a search for one form of apostrophe will not find the other.
            AddRow
            (
                ID: "pluginsFolder_tooltip",
                en: "LyokoAPI allows you to use Plugins with IFSCL.\nLyokoAPI receives data from IFSCL and sends it to your Plugins.\nThere is a growing list of verified plugins that work with IFSCL.\nJoin LyokoAPI on their Discord server to find the available plugins and get more information.",
                fr: "LyokoAPI vous permet d'utiliser des plugins avec l'IFSCL.\nLyokoAPI reçoit les données de IFSCL et les envoie à vos plugins.\nIl existe une liste croissante de plugins vérifiés fonctionnant avec l'IFSCL.\nRejoignez LyokoAPI sur leur serveur Discord pour trouver les plugins disponibles et obtenir plus d’informations.",
                es: "LyokoAPI permite usar Plugins con la IFSCL.\nLyokoAPI recibe datos de la IFSCL y la envía a tus Plugins.\nHay una creciente lista de Plugins verificados que funcionan con la IFSCL.\nÚnete a LyokoAPI en su servidor de Discord para descubrir la lista de plugins disponibles y obtener más información.",
                it: "LyokoAPI ti permette di utilizzare i plugins su IFSCL.\nLyokoAPI riceve dati da IFSCL e li invia ai tuoi plugins.\nÈ presente una lista di plugins verificati in continuo aumento che funzionano su IFSCL.\nUnisciti a LyokoAPI sul loro server Discord per ricercare plugins disponibili e ottenere maggiori informazioni.",
                pl: "LyokoAPI pozwala na używanie Wtyczek z IFSCL.\nLyokoAPI odbiera dane z IFSCL i przesyła je do twoich Wtyczek.\nCiągle rośnie lista zweryfikowanych wtyczek, które działają z IFSCL.\nDołącz do LyokoAPI na ich serwerze Discorda, aby znaleźć dostępne wtyczki i dowiedzieć się\u00A0więcej.",
                pt: "LyokoAPI te permite usar Plugins com o IFSCL.\nLyokoAPI recebe dados dos IFSCL e os envia aos seus Plugins.\nHá uma crescente lista de plugins verificados que funcionam com o IFSCL.\nJunte-se ao LyokoAPI no servidor de Discord deles para encontrar os plugins disponíveis e obter mais informações."
            );
            // Standalone form of the sentence that is also appended in red to
            // "pluginsFolder_tooltip_MacOS". If one copy is edited, the other does not change on
            // its own.
            AddRow
            (
                ID: "pluginsFolderMacOSUnav",
                en: "LyokoAPI plugins are not yet available on MacOS due to software limitations. Sorry for the inconvenience.",
                fr: "Les plugins de la LyokoAPI ne sont pas disponibles pour l'instant pour MacOS dû à des limites techniques.\nMerci de votre compréhension.",
                es: "Los plugins de LyokoAPI aún no están disponibles para MacOS debido a limitaciones de software. Disculpa las molestias.",
                it: "I plugins LyokoAPI non sono disponibili su MacOS a causa delle limitazioni del software. Ci dispiace per l'inconveniente.",
                pl: "Pluginy LyokoAPI nie są jeszcze dostępne na MacOS z powodu ograniczeń oprogramowania. Przepraszamy za niedogodności.",
                pt: "Os plugins de LyokoAPI ainda não estão disponíveis no MacOS devido às limitações de software. Desculpe pela inconveniência."
            );
            // Repeats the whole "pluginsFolder_tooltip" text and adds the "pluginsFolderMacOSUnav"
            // sentence inside <b><color=red> tags. Unity rich text draws those tags as bold red.
            // Every opening tag needs its closing tag, otherwise the tags show as plain
            // characters.
            AddRow
            (
                ID: "pluginsFolder_tooltip_MacOS",
                en: "LyokoAPI allows you to use Plugins with IFSCL.\nLyokoAPI receives data from IFSCL and sends it to your Plugins.\nThere is a growing list of verified plugins that work with IFSCL.\nJoin LyokoAPI on their Discord server to find the available plugins and get more information.\n<b><color=red>LyokoAPI plugins are not yet available on MacOS due to software limitations. Sorry for the inconvenience.</color></b>",
                fr: "LyokoAPI vous permet d'utiliser des plugins avec l'IFSCL.\nLyokoAPI reçoit les données de IFSCL et les envoie à vos plugins.\nIl existe une liste croissante de plugins vérifiés fonctionnant avec l'IFSCL.\nRejoignez LyokoAPI sur leur serveur Discord pour trouver les plugins disponibles et obtenir plus d’informations.\n<b><color=red>Les plugins de la LyokoAPI ne sont pas disponibles pour l'instant pour MacOS dû à des limites techniques.\nMerci de votre compréhension.</color></b>",
                es: "LyokoAPI permite usar Plugins con la IFSCL.\nLyokoAPI recibe datos de la IFSCL y la envía a tus Plugins.\nHay una creciente lista de Plugins verificados que funcionan con la IFSCL.\nÚnete a LyokoAPI en su servidor de Discord para descubrir la lista de plugins disponibles y obtener más información.\n<b><color=red>Los plugins de LyokoAPI aún no están disponibles para MacOS debido a limitaciones de software. Disculpa las molestias.</color></b>",
                it: "LyokoAPI ti permette di utilizzare i plugins su IFSCL.\nLyokoAPI riceve dati da IFSCL e li invia ai tuoi plugins.\nÈ presente una lista di plugins verificati in continuo aumento che funzionano su IFSCL.\nUnisciti a LyokoAPI sul loro server Discord per ricercare plugins disponibili e ottenere maggiori informazioni.\n<b><color=red>I plugins LyokoAPI non sono disponibili su MacOS a causa delle limitazioni del software. Ci dispiace per l'inconveniente.</color></b>",
                pl: "LyokoAPI pozwala na używanie Wtyczek z IFSCL.\nLyokoAPI odbiera dane z IFSCL i przesyła je do twoich Wtyczek.\nCiągle rośnie lista zweryfikowanych wtyczek, które działają z IFSCL.\nDołącz do LyokoAPI na ich serwerze Discorda, aby znaleźć dostępne wtyczki i dowiedzieć się\u00A0więcej.\n<b><color=red>Pluginy LyokoAPI nie są jeszcze dostępne na MacOS z powodu ograniczeń oprogramowania. Przepraszamy za niedogodności.</color></b>",
                pt: "LyokoAPI te permite usar Plugins com o IFSCL.\nLyokoAPI recebe dados dos IFSCL e os envia aos seus Plugins.\nHá uma crescente lista de plugins verificados que funcionam com o IFSCL.\nJunte-se ao LyokoAPI no servidor de Discord deles para encontrar os plugins disponíveis e obter mais informações.\n<b><color=red>Os plugins de LyokoAPI ainda não estão disponíveis no MacOS devido às limitações de software. Desculpe pela inconveniência.</color></b>"
            );
            // Short call-to-action caption. The tooltip texts above hold no link address, so
            // anything clickable is set up outside this table.
            AddRow
            (
                ID: "pluginsFolder_link",
                en: "Join LyokoAPI on Discord",
                fr: "Rejoignez LyokoAPI sur Discord",
                es: "Únete a LyokoAPI en Discord",
                it: "Unisciti a LyokoAPI su Discord",
                pl: "Dołącz do LyokoAPI na Discordzie",
                pt: "Junte-se ao LyokoAPI no Discord"
            );
            // First of three keys ending in "Channel". If a caller builds such a key from a
            // channel name, an unknown name gives a key that GetRow logs as missing and answers
            // with null.
            AddRow
            (
                ID: "publicChannel",
                en: "PUBLIC VERSION",
                fr: "VERSION PUBLIQUE",
                es: "VERSIÓN PÚBLICA",
                it: "VERSIONE PUBBLICA",
                pl: "WERSJA PUBLICZNA",
                pt: "VERSÃO PÚBLICA"
            );
            // French and Spanish keep "DEBUG" after the translated word, while Italian uses "DI
            // DEBUG". Each slot is free text, so wording and word order can differ by language.
            AddRow
            (
                ID: "debugChannel",
                en: "DEBUG VERSION",
                fr: "VERSION DEBUG",
                es: "VERSIÓN DEBUG",
                it: "VERSIONE DI DEBUG",
                pl: "WERSJA DEBUG",
                pt: "VERSÃO DEBUG"
            );
            // "EARLY" is kept in French, Spanish and Polish but translated in Italian and
            // Portuguese. The table stores whatever each language's string says.
            AddRow
            (
                ID: "earlyChannel",
                en: "EARLY VERSION",
                fr: "VERSION EARLY",
                es: "VERSIÓN EARLY",
                it: "VERSIONE ANTICIPATA",
                pl: "WERSJA EARLY",
                pt: "VERSÃO ANTECIPADA"
            );
            // Names the F1 key inside the text of every language. If the key that switches version
            // type changes, all six strings must change as well, because the table has no token
            // for it.
            AddRow
            (
                ID: "changeChannel",
                en: "F1 TO SWITCH VERSION TYPE",
                fr: "F1 POUR CHANGER DE TYPE DE VERSION",
                es: "F1 PARA CAMBIAR EL TIPO DE VERSIÓN",
                it: "PREMI F1 PER SCAMBIARE IL TIPO DI VERSIONE",
                pl: "F1 ABY ZMIENIĆ TYP WERSJI",
                pt: "F1 PARA TROCAR DE VERSÃO"
            );
            // Sentence-case caption, kept apart from the capitalised "options" row so each keeps
            // its own casing.
            AddRow
            (
                ID: "settings",
                en: "Settings",
                fr: "Paramètres",
                es: "Opciones",
                it: "Impostazioni",
                pl: "Ustawienia",
                pt: "Opções"
            );
            // Heading for the rows whose keys begin with "discordRPC_". The prefix is only a
            // naming habit, since GetRow knows nothing about groups of keys.
            AddRow
            (
                ID: "discordRPC",
                en: "Data shared on Discord",
                fr: "Données partagées sur Discord",
                es: "Datos compartidos en Discord",
                it: "Dati condivisi su Discord",
                pl: "Dane udostępniane na Discordzie",
                pt: "Dados compartilhados no Discord"
            );
            // "Rich Presence" stays in English in most languages but is translated in Italian and
            // Portuguese. Each text is stored as written.
            AddRow
            (
                ID: "discordRPC_enabled",
                en: "Share Rich Presence data",
                fr: "Partager données de Rich Presence",
                es: "Compartir datos de Rich Presence",
                it: "Condividi i dati Presenza Ricca",
                pl: "Udostępniaj dane Rich Presence",
                pt: "Compartilhar dados de Presença Rica"
            );
            // One of several short option labels under the "discordRPC_" prefix. Each is a noun
            // phrase with no token, so the text reads the same whatever state it is shown beside.
            AddRow
            (
                ID: "discordRPC_down",
                en: "Game being downloaded",
                fr: "Jeu en cours de téléchargement",
                es: "Juego que se descarga",
                it: "Gioco in fase di download",
                pl: "Gra w trakcie pobierania",
                pt: "Jogo sendo baixado"
            );
            // The "Info" ending matches "discordRPC_updInfo" below. The two keys follow the same
            // pattern but are separate rows with separate texts.
            AddRow
            (
                ID: "discordRPC_downInfo",
                en: "Additional download details",
                fr: "Détails du téléchargement",
                es: "Detalles de la descarga",
                it: "Info addizionali del download",
                pl: "Dodatkowe szczegóły pobierania",
                pt: "Detalhes adicionais de download"
            );
            // Paired with "discordRPC_updInfo" in the same way "discordRPC_down" is paired with
            // "discordRPC_downInfo"; the pairing exists only in the key names.
            AddRow
            (
                ID: "discordRPC_upd",
                en: "Launcher being updated",
                fr: "Launcher en cours de mise à jour",
                es: "Actualizaciones del Launcher",
                it: "Launcher in fase di aggiornamento",
                pl: "Launcher w trakcie aktualizacji",
                pt: "Launcher sendo atualizado"
            );
            // Second half of the update pair. The Italian text has an apostrophe inside an
            // ordinary double-quoted string, which needs no escaping in C#.
            AddRow
            (
                ID: "discordRPC_updInfo",
                en: "Update details",
                fr: "Détails de la mise à jour",
                es: "Detalles de las actualizaciones",
                it: "Dettagli dell'aggiornamento",
                pl: "Szczegóły aktualizacji",
                pt: "Detalhes da atualização"
            );
            // Names what is shared, not its value. No token is present, so any game name shown
            // with it comes from elsewhere.
            AddRow
            (
                ID: "discordRPC_playing",
                en: "Game being played",
                fr: "Jeu en cours",
                es: "Juego que se ejecuta",
                it: "Gioco in corso",
                pl: "Gra jest grana",
                pt: "Jogo sendo jogado"
            );
            // Label only. The time value is not part of the text and has no token here, so any
            // time shown next to it is formatted outside this table.
            AddRow
            (
                ID: "discordRPC_playTime",
                en: "Game playing time",
                fr: "Temps de la session de jeu",
                es: "Tiempo de juego",
                it: "Tempo di gioco della sessione corrente",
                pl: "Czas trwania aktualnej sesji gry",
                pt: "Tempo de jogo da sessão atual"
            );
            // Option caption. The French text ends with a period while the others do not, since
            // each string is kept exactly as written, punctuation included.
            AddRow
            (
                ID: "closeAfterPlay",
                en: "Close Kolossus on game start",
                fr: "Fermer le Kolossus au lançement du jeu.",
                es: "Cerrar Kolossus mientras juego",
                it: "Chiudi il Kolossus all'avvio del gioco",
                pl: "Zamknij Kolossusa po włączeniu gry",
                pt: "Fechar o Kolossus ao abrir jogo"
            );
            // Abbreviated with a trailing period in French, Spanish, Italian and Portuguese. This
            // row holds the caption, and the choices are the "autoRefresh_" rows that follow.
            AddRow
            (
                ID: "autoRefresh",
                en: "Auto-Refresh",
                fr: "Rafraîchissement auto.",
                es: "Refrescar autom.",
                it: "Ricarica autom.",
                pl: "Auto-Odświeżanie",
                pt: "Atualizar autom."
            );
            // The keys in this group mix letter case ("autoRefresh_Never", "autoRefresh_singular",
            // "autoRefresh_Time"), and each has to be matched exactly, since GetRow compares keys
            // case-sensitively.
            AddRow
            (
                ID: "autoRefresh_Never",
                en: "Never",
                fr: "Jamais",
                es: "Nunca",
                it: "Mai",
                pl: "Nigdy",
                pt: "Nunca"
            );
            // Singular form kept under its own key, for a one-minute interval. "autoRefresh_Time"
            // below is the form with a number in it.
            AddRow
            (
                ID: "autoRefresh_singular",
                en: "Every minute",
                fr: "Chaque minute",
                es: "Cada minuto",
                it: "Ogni minuto",
                pl: "Co minutę",
                pt: "Cada minuto"
            );
            // {min} is replaced with the number of minutes, e.g. 5 gives "Every 5 minute" in
            // English and "Cada 5 minutos" in Spanish. The choice between this key and
            // "autoRefresh_singular" is made outside this table.
            AddRow
            (
                ID: "autoRefresh_Time",
                en: "Every {min} minute",
                fr: "Chaque {min} minute",
                es: "Cada {min} minutos",
                it: "Ogni {min} minuti",
                pl: "Co {min} minut",
                pt: "A cada {min}"
            );
            // Caption for the quality setting. The level names live in the numbered "quality_"
            // rows right after it.
            AddRow
            (
                ID: "quality",
                en: "Quality",
                fr: "Qualité",
                es: "Calidad",
                it: "Qualità",
                pl: "Jakość",
                pt: "Qualidade"
            );
            // The keys end in 0 to 5, so a caller can build the key as "quality_" plus a level
            // number. Only levels 0 to 5 exist here. Any other number gives a key that GetRow logs
            // as an error and answers with null.
            AddRow
            (
                ID: "quality_0",
                en: "Very low",
                fr: "Faible",
                es: "Muy baja",
                it: "Molto bassa",
                pl: "Bardzo niska",
                pt: "Muito baixo"
            );
            // Level 1. The number in the key is the only link to its level, so reordering these
            // calls does not change which text a given number returns.
            AddRow
            (
                ID: "quality_1",
                en: "Low",
                fr: "Moyenne",
                es: "Baja",
                it: "Bassa",
                pl: "Niska",
                pt: "Baixo"
            );
            // Level 2. The level keys are plain strings, so a level number must become exactly
            // this form, with no padding or spaces, before GetRow can find it.
            AddRow
            (
                ID: "quality_2",
                en: "Medium",
                fr: "Normale",
                es: "Media",
                it: "Media",
                pl: "Średnia",
                pt: "Médio"
            );
            // Level 3, with the same text "Alta" in Spanish and Italian; identical texts in
            // different language slots are fine.
            AddRow
            (
                ID: "quality_3",
                en: "High",
                fr: "Elevée",
                es: "Alta",
                it: "Alta",
                pl: "Wysoka",
                pt: "Alto"
            );
            // Level 4. Each level key owns its full text and no text is formed by prefixing
            // another, so "Very high" is stored whole rather than built from "High".
            AddRow
            (
                ID: "quality_4",
                en: "Very high",
                fr: "Très élevée",
                es: "Muy alta",
                it: "Molto alta",
                pl: "Bardzo wysoka",
                pt: "Muito alto"
            );
            // Level 5 is the top of the range. Adding a higher level means a new AddRow with the
            // next number in its key, since the key is the only place the level is recorded.
            AddRow
            (
                ID: "quality_5",
                en: "Amazing",
                fr: "Incroyable",
                es: "Increíble",
                it: "Massima",
                pl: "Niesamowita",
                pt: "Incrível"
            );
            // Short heading. The full explanation is the separate "dataSecurity_Disclaimer" row,
            // and the rows with the same prefix down to "dataSecurity_Error" are fetched one by
            // one.
            AddRow
            (
                ID: "dataSecurity",
                en: "Anonymous data",
                fr: "Données anonymes",
                es: "Datos anónimos",
                it: "Dati anonimi",
                pl: "Anonimowe dane",
                pt: "Dados anônimos"
            );
            // Holds <u> underline tags in Unity rich text. The closing </u> must stay right after
            // the underlined words, or the underline runs on to the end of the text.
            AddRow
            (
                ID: "dataSecurity_Disclaimer",
                en: "We collect some anonymous data about the usage of the Launcher through Unity Analytics.\nThis includes general statistical information such as the number of sessions you create or useful information such as the details of the crashes you encounter so that we can fix them. No other specifical information about how you use the Launcher is collected.\nHowever, you can always opt-out from this information sharing or request a copy of the data Unity Analytics keeps about you, but keep in mind that you <u>cannot opt-in again</u> afterwards.",
                fr: "Nous collectons des données anonymes sur l'utilisation du Launcher via Unity Analytics.\nCela inclut des informations statistiques générales telles que le nombre de sessions, ou le détail des incidents que vous rencontrez afin que nous puissions les résoudre. Aucune autre information spécifique sur la manière dont vous utilisez le Launcher n'est collectée.\nToutefois, vous pouvez toujours vous désabonner de ce partage d'informations ou demander une copie des données que Unity Analytics conserve à votre sujet, mais gardez à l'esprit que vous <u>ne pouvez plus vous ré-inscrire ultérieurement</u>.",
                es: "Recolectamos algunos datos anónimos sobre el uso del Launcher a través de Unity Analytics.\nEsto incluye información estadística general como el número de sesiones que crees o información de utilidad como los detalles de los fallos que te ocurran de modo que podamos arreglarlos. Ningún otro tipo de información específica sobre tu uso del Launcher se recolecta.\nSin embargo, siempre puedes solicitar salir de la recolección de datos o solicitar una copia de los datos que Unity Analytics tiene sobre tí, pero ten en cuenta que <u>no se puede volver a la recolección de datos</u> una vez se ha salido.",
                it: "Noi raccogliamo alcuni dati anonimi riguardo l'utilizzo del Launcher attraverso Unity Analytics.\nQuesti ultimi includono informazioni statistiche generali come il numero delle sessioni create ma anche informazioni più importanti come i dettagli dei crash avvenuti affinchè noi possiamo risolverli. Non verrà prelevato nessun altro tipo di informazione specifica.\nTuttavia, puoi sempre rinunciare a questa condivisione di informazioni o richiedere una copia dei dati Unity Analytics che ti riguardano, ma tieni in mente che <u>non sarà possibile riattivare quest'impostazione</u> in seguito.",
                pl: "Zbieramy pewne anonimowe dane dotyczące użycia Launchera za pomocą Unity Analytics.\nZbierane dane dotyczą ogólnych informacji statystycznych, takich jak ilość utworzonych sesji lub przydatnych informacji, takich jak szczegóły napotkanych crashy, przydatne w procesie naprawiania błędów. Żadne inne szczegółowe dane dotyczące użycia Launchera nie są\u00A0zbierane.\nMasz jednak zawsze możliwość zrezygnowania z udostępniania tych danych lub zarządać kopii wszystkich danych, które zebrało Unity Analytics, pamiętaj jednak, że <u>nie będziesz miał możliwości ponownego włączenia tej opcji</u> po rezygnacji.",
                pt: "Nós coletamos alguns dados anônimos sobre o uso do Launcher através do Unity Analytics.\nIsso inclui informações de estatísticas gerais como número de sessões que você cria ou informações úteis como detalhes de crashes que você encontrar para que possamos corrigí-los. Nenhuma outra informação específica sobre como você usa o Layncher é coletada.\nNo entanto, você sempre pode optar por não compartilhar essa informação ou requisitar uma copia dos dados que a Unity Analytics mantem sobre você, mas tenha em mente que você <u>não pode mudar sua decisão</u> depois."
            );
            // Worded for a choice already made. The table holds no state, so whether this text or
            // the disclaimer appears is decided outside this table.
            AddRow
            (
                ID: "dataSecurity_OptedOut",
                en: "You have already opted out from the anonymous data collection. This action cannot be undone, so there's not much to do here.",
                fr: "Vous avez déjà choisi de ne pas participer à la collecte de données anonyme. Cette action ne peut pas être annulée, il n’y a donc rien à faire ici.",
                es: "Ya has optado por salirte del programa de recolección de datos anónimos. Esta acción no se puede deshacer, así que no hay mucho más que puedas hacer aquí.",
                it: "Hai già rinunciato al raccoglimento dei dati anonimi. Quest'azione non può essere annullata, dunque non c'è molto da fare qui.",
                pl: "Już zrezygnowałeś z anonimowego udostępniania danych. Nie można tej decyzji cofnąć, więc nie ma tu nic do roboty.",
                pt: "Você já optou pela coleta de dados anônimos. Essa opção não pode ser desfeita, então não há muito o que fazer aqui."
            );
            // Button caption with no token. The Italian text ends with a period while the other
            // languages do not, as each string is kept as written.
            AddRow
            (
                ID: "dataSecurity_Manage",
                en: "Check my options",
                fr: "Vérifier mes options",
                es: "Comprobar mis opciones",
                it: "Controlla la mie opzioni.",
                pl: "Sprawdź moje opcje",
                pt: "Checar minhas opções"
            );
            // Two lines per language through one "\n". The text mentions a URL but contains none,
            // so no address has to be kept in step across the six languages.
            AddRow
            (
                ID: "dataSecurity_Error",
                en: "An error has occurred while fetching the URL where you can manage your choices.\nPlease try again later.",
                fr: "Une erreur s'est produite lors de la reception de l'URL où vous pouvez gérer vos choix.\nMerci de réessayer plus tard.",
                es: "Ha ocurrido un error al obtener la URL donde puedes ajustar tus opciones.\nPor favor vuelve a intentarlo más tarde.",
                it: "Si è verificato un errore durante il recupero dell'URL dove è possibile gestire le tue scelte.\nRitenta più tardi, per favore",
                pl: "Nastąpił błąd podczas pobierania URL, dzięki któremu możesz zarządzać swoimi wyborami.\nProszę spróbować ponownie później.",
                pt: "Um erro ocorreu durante a busca da URL onde você pode gerenciar suas escolhas.\nPor favor, tente mais tarde."
            );
            // Single-word navigation caption with no token or line break; like the other
            // sentence-case captions, it is shown as stored.
            AddRow
            (
                ID: "back",
                en: "Back",
                fr: "Retour",
                es: "Atrás",
                it: "Indietro",
                pl: "Wróć",
                pt: "Voltar"
            );
            // Five lines in English through four "\n" breaks. Each language words the notice on
            // its own terms, and the line breaks have to be kept per language for the dialog
            // layout.
            AddRow
            (
                ID: "32b_warning",
                en: "You're running this program on a 32 bits computer.\nThe version of this program for this kind of computers is still experimental and may give several errors and/or crashes.\nIf you encounter any problem, it's very important that you report it to the development team.\nYou can locate them in the linked Discord server.\nThank you.",
                fr: "Vous exécutez ce programme sur un ordinateur 32 bits.\nLa version de ce programme pour ce type d'ordinateur est encore expérimentale et peut donner plusieurs erreurs et / ou crashs.\nSi vous rencontrez un problème, il est très important que vous le signaliez à l'équipe de développement.\nVous pouvez les contacter dans le serveur Discord lié.\nMerci.",
                es: "Estás ejecutando este programa en un ordenador de 32 bits.\nLa versión del programa para este tipo de ordenadores es aún experimental y puede causar varios errores y/o bloqueos.\nAnte cualquier problema, es muy importante que se informe de ello al equipo de desarrollo.\nPuedes localizarlos en el servidor de Discord vinculado.\nGracias.",
                it: "Stai eseguendo questo programma su un computer a 32 bit.\nLa versione di questo programma per questo tipo di computer è ancora sperimentale e potrebbe generare svariati errori e/o crashes.\nSe dovessi incontrare alcun tipo di problema, è molto importante che tu lo segnali al team di sviluppo.\nPuoi trovare i link di riferimento nel server di Discord.\nGrazie.",
                pl: "Ten program został uruchomiony na 32-bitowym systemie operacyjnym.\n32-bitowa wersja programu jest eksperymentalna i może zawierać wiele błędów i/lub się zawieszać.\nJeśli natrafisz na jakiś problem, bardzo ważne jest, abyś zgłosił go zespołowi deweloperskiemu.\nMożesz nas znaleźć na załączonym serwerze Discord.\nDzięki.",
                pt: "Você está executando este programa em um computador 32 bits.\nA versão deste programa para esses tipos de computadores ainda é experimental e pode retornar vários erros e/ou fechamentos.\nSe você encontrar qualquer problema, é muito importante que você o reporte para a equipe de desenvolvimento.\nVocê pode localizá-los no servidor Discord anexado.\nObrigado."
            );
            // The contact details are written inside each text, and the Spanish text names a
            // second channel that the other languages do not, so a change of contact has to be
            // made in all six strings by hand.
            AddRow
            (
                ID: "downloadIncomplete",
                en: "The download couldn't be finished correctly.\nPlease keep the Kolossus Launcher open and contact MelbeLio on the #kolossus channel at the linked Discord server.\nThank you.",
                fr: "Le téléchargement n'a pas pu être terminé correctement.\nVeuillez laisser le Kolossus Launcher ouvert et contactez MelbeLio sur le salon #kolossus (en anglais si c'est possible) sur le serveur Discord en lien.\nMerci",
                es: "La descarga no pudo terminar correctamente.\nPor favor, mantén el Kolossus Launcher abierto y ponte en contacto con MelbeLio en el canal #kolossus (en inglés) u #only_es (en español) en el servidor de Discord vinculado.\nGracias.",
                it: "Il download non ha potuto completarsi con successo.\nPer favore, non chiudere il Kolossus Launcher e contatta MelbeLio sul canale #kolossus (in Inglese) del server di Discord.\nGrazie.",
                pl: "Pobieranie zakończyło się niepowodzeniem.\nProszę pozostawić otwarty Kolossus Launcher i skontaktować się z MelbeLio na kanale #kolossus (po angielsku) na załączonym serwerze Discord.\nDzięki.",
                pt: "O download não pôde ser finalizado corretamente.\nPor favor, mantenha o Kolossus Launcher aberto e entre em contato com MelbeLio no canal #kolossus (em inglês) no servidor Discord anexado.\nObrigado."
            );
            // Four lines in English through three "\n" breaks. Nothing here checks the platform or
            // the run location; the table only holds the warning text.
            AddRow
            (
                ID: "unix_desktopWarning",
                en: "This program is not running from your desktop.\nOn Linux and MacOS, this launcher may not work properly out of your desktop due to file writing permissions.\nIf you encounter any problem, please move the launcher's folder (Linux) or MacOS bundle there.\nThanks.",
                fr: "Ce programme n'est pas lançé depuis votre bureau.\nSur Linux et MacOS, le launcher peut ne pas fonctionner en dehors de votre bureau à cause de permissions d'écritures éronnées.\nSi vous rencontrez le moindre problème, merci de déplacer le dossier du launcher (Linux) ou bundle MacOS sur le bureau.\nMerci",
                es: "Este programa no se está ejecutando desde tu escritorio.\nEn Linux y MacOS, este launcher puede no funcionar correctamente fuera de tu escritorio debido a los permisos de escritura de archivos.\nSi encuentras algún problema, por favor, mueve la carpeta (Linux) o aplicación de MacOS del launcher ahí.\nGracias.",
                it: "Questo programma non è in esecuzione dal tuo desktop.\nSu Linux e MacOS questo launcher potrebbe non funzionare correttamente al di fuori del tuo desktop a causa dei permessi di scrittura.\nSe dovessi mai incontrare qualche problema, per favore, sposta la cartella del Launcher (Linux) o il pacchetto MacOS lì.\nGrazie.",
                pl: "Ten program nie został uruchomiony z twojego pulpitu.\nNa Linuxie i MacOS, launcher może nie działać prawidłowo poza pulpitem, z powodu uprawnień do zapisu plików.\nJeżeli napotakasz jakiekolwiek problemy, przenieś na pulpit folder launchera (Linux) lub paczkę MacOS.\nDzięki.",
                pt: "Esse programa não está executando na sua área de trabalho.\nNo Linux ou MacOS, esse launcher pode não funcionar na sua área de trabalho por causa da permissão de sobscrever arquivos.\nSe você encontrar qualquer problema, por favor, mova a pasta do launcher (Linux) ou aplicação do MacOS.\nObrigado."
            );
            // Linked to "unix_desktopWarning" only by its key prefix. The table stores no setting
            // for it, only the caption.
            AddRow
            (
                ID: "unix_desktopWarning_dontShowAgain",
                en: "Don't show again",
                fr: "Ne plus afficher.",
                es: "No volver a mostrar",
                it: "Non mostrarlo più",
                pl: "Nie pokazuj ponownie",
                pt: "Não mostrar novamente"
            );
            // Capitalised state caption. This row and the two below form a set of three state
            // captions, each fetched by its own key.
            AddRow
            (
                ID: "kolossusUpdatedBTN",
                en: "UP TO DATE",
                fr: "À JOUR",
                es: "AL DÍA",
                it: "AGGIORNATO",
                pl: "AKTUALNY",
                pt: "EM DIA"
            );
            // Middle caption of the three. Its sentence form is the separate "kolossusObsolete"
            // row further down.
            AddRow
            (
                ID: "kolossusObsoleteBTN",
                en: "NOT UPDATED",
                fr: "NON MIS À JOUR",
                es: "NO ACTUALIZADO",
                it: "NON AGGIORNATO",
                pl: "NIEZAKTUALIZOWANY",
                pt: "NÃO ATUALIZADO"
            );
            // Third state caption. The key says "Deprecated" while the longer sentence row below
            // says "Unsupported", so the two are not linked by name.
            AddRow
            (
                ID: "kolossusDeprecatedBTN",
                en: "NOT SUPPORTED",
                fr: "NON SUPPORTÉ",
                es: "NO SOPORTADO",
                it: "NON SUPPORTATO",
                pl: "NIEWSPIERANY",
                pt: "NÃO SUPORTADO"
            );
            // Title text with no token. Word order varies by language, with the translated word
            // placed before the name in most of them.
            AddRow
            (
                ID: "kolossusSelfUpdater",
                en: "Kolossus Launcher Updater",
                fr: "Actualisateur du Kolossus Launcher",
                es: "Actualizador del Kolossus Launcher",
                it: "Controllo versione del Kolossus Launcher",
                pl: "Aktualizator Kolossus Launcher",
                pt: "Atualizador do Kolossus Launcher"
            );
            // Uses {cur} for the launcher's own version, the same token name the game-version
            // texts use. The caller therefore decides which version number fills it.
            AddRow
            (
                ID: "kolossusUpdated",
                en: "You're using the latest version of the Kolossus Launcher ({cur}).",
                fr: "Vous utilisez la dernière version du Kolossus Launcher ({cur}).",
                es: "Estás usando la última versión del Kolossus Launcher ({cur}).",
                it: "Stai utilizzando la versione più recente del Kolossus Launcher ({cur}).",
                pl: "Używasz najnowszej wersji Kolossus Laucher ({cur}).",
                pt: "Você está utilizando a última versão do Kolossus Launcher ({cur})."
            );
            // One sentence with no version number. Unlike "kolossusUpdated", it has no {cur}, so
            // it reads the same whatever the version is.
            AddRow
            (
                ID: "kolossusObsolete",
                en: "There is a newer version of Kolossus.",
                fr: "Une nouvelle version du Kolossus est disponible.",
                es: "Hay una nueva versión de Kolossus.",
                it: "C'è una nuova versione del Kolossus.",
                pl: "Jest dostępna nowsza wersja Kolossusa.",
                pt: "Há uma nova versão do Kolossus."
            );
            // Two lines through one "\n". The Portuguese second line tells the reader to download
            // from the official page while the others just ask for an update; each text is stored
            // as written.
            AddRow
            (
                ID: "kolossusUnsupported",
                en: "This version of Kolossus is no longer supported.\nTo keep using Kolossus, please update it.",
                fr: "Cette version de Kolossus n'est plus supportée.\nPour continuer à utiliser le Kolossus, merci de le mettre à jour.",
                es: "Esta versión de Kolossus no tiene más soporte.\nPara seguir utilizando Kolossus, por favor actualízalo.",
                it: "Questa versione del Kolossus launcher non è più supportata.\nAggiorna il Kolossus Launcher per continuare a utilizzarlo, per favore.",
                pl: "Ta wersja Kolossus'a nie jest już wspierana.\nAby móc dalej używać Kolossus'a, proszę zaktualizuj go.",
                pt: "Esta versão do Kolossus não é mais suportada.\nPara continuar usando o Kolossus, por favor, baixe a versão mais nova da página oficial."
            );
            // A one-line form of the update request, separate from the two-line
            // "kolossusUnsupported" text above, so a screen can pick the shorter or longer wording
            // by key.
            AddRow
            (
                ID: "updateKolossus",
                en: "Kolossus is not updated. Please update it.",
                fr: "Kolossus n'est pas à jour. Merci de le mettre à jour.",
                es: "Kolossus no está actualizado. Por favor, actualízalo.",
                it: "Il Kolossus launcher non è aggiornato. Per favore, aggiornalo.",
                pl: "Kolossus nie jest zaktualizowany. Proszę, zaktualizuj go.",
                pt: "O Kolossus não está atulizado. Por favor, atualize-o."
            );
            // "\n" splits the ready notice from the question, so the two show on separate lines in
            // the dialog.
            AddRow
            (
                ID: "quitAndInstall",
                en: "Installation ready ({lat}).\nQuit Kolossus and install?",
                fr: "Installation prête ({lat}).\nQuitter le Kolossus et installer ?",
                es: "Instalación lista ({lat}).\n¿Cerrar Kolossus e instalar?",
                it: "Installazione pronta ({lat}).\nChiudere il Kolossus e installarla?",
                pl: "Instalacja gotowa ({lat}).\nWyłączyć Kolossus'a i zainstalować?",
                pt: "Instalação pronta ({lat}).\nFechar o Kolossus e instalar?"
            );
            // First of the three error rows added last, which gives them the last three indexes in
            // both lists; a row appended after them takes the next index.
            AddRow
            (
                ID: "noGameConnectedError",
                en: "This build of the Kolossus Launcher is not connected to any game.",
                fr: "Cette build du Kolossus Launcher n'est liée à aucun jeu.",
                es: "Este ejecutable del Kolossus Launcher no está conectado a ningún juego.",
                it: "Questa build del Kolossus Launcher non è collegata ad alcun gioco.",
                pl: "Ten build Kolossus Launchera nie jest podłączony do żadnej gry.",
                pt: ""
            );
            // Reached, like every row, only through its exact key. The table has no error
            // category, so related error texts are linked only by the caller that picks them.
            AddRow
            (
                ID: "managerInterruptedUnknownError",
                en: "An unknown error has caused the Kolossus Launcher to be interrupted.",
                fr: "Un erreur inconnue à provoquer l'interruption du Kolossus Launcher",
                es: "Un error desconocido ha provocado que se interrumpa el Kolossus Launcher.",
                it: "Un errore sconosciuto ha causato l'interruzione del Kolossus Launcher.",
                pl: "Nieznany błąd przerwał działanie Kolossus Launchera.",
                pt: ""
            );
            // A short standalone sentence under its own key, so it can be shown alone or after
            // another message. The table never joins texts itself.
            AddRow
            (
                ID: "fatalErrorContactDev",
                en: "Please contact the developer.",
                fr: "Merci de contacter le développeur.",
                es: "Por favor, contacta con el desarrollador.",
                it: "Per favore, contatta lo sviluppatore.",
                pl: "Proszę, skontaktuj się z deweloperem.",
                pt: ""
            );
        }

        /// <summary>
        /// use this to return rows instead in a switch statement
        /// </summary>
        public Row GetRow(string in_RowString)
        {    //method for getting a row
            // Starting from null means the early return below hands back null without building
            // anything. A found key overwrites this before the final return.
            Row in_Row = null;    //no row found yet

            // List.Contains compares strings by exact, case-sensitive value, so "Title" does not
            // find "title". A null key is not in the list either, so it also ends here with a
            // logged error and a null return.
            if (!rowIDs.Contains(in_RowString))
            {    //if the list of strings doesn't have the string that's returning the row, then return an error and null. this happens if the string was not registered as a row correctly
                // Only logs the missing key and does not throw. Every caller must therefore be
                // ready for a null Row.
                Debug.LogError(in_RowString + " is not a member of the IDs enumeration.");
                // Returning here also keeps IndexOf from running on a missing key: it would return
                // -1, and Rows[-1] would throw ArgumentOutOfRangeException. The Contains check
                // turns that case into a logged null.
                return in_Row;    //return null, cause no row
            }
            // Contains and then IndexOf each scan the list from the start, so one lookup walks up
            // to two times the number of keys. The index is valid for Rows only while both lists
            // stay aligned.
            in_Row = Rows[rowIDs.IndexOf(in_RowString)];    //This one finds the row in question
            // The Row handed back is the object stored in Rows, not a copy, so any change a caller
            // makes to it is seen by every later GetRow for the same key.
            return in_Row;    //...so return the row.
        }

        /// <summary>
        /// The single place where a row is added. It writes the key and the Row together, which
        /// keeps rowIDs and Rows the same length and in the same order.
        /// </summary>
        private void AddRow(string ID, string en, string fr, string es, string it, string pl, string pt)
        {
            // The key goes in first, so that key and Row share one index. An exception thrown
            // while building the Row would leave rowIDs one entry longer than Rows.
            rowIDs.Add(ID);
            // The key is stored again inside the Row, besides its entry in rowIDs.
            Rows.Add(new Row(ID, en, fr, es, it, pl, pt));
        }

        /// <summary>
        /// Every caller reaches the same table through this property. The constructor is private,
        /// so this is the only way in from outside the class.
        /// </summary>
        public static Patchkit Instance => NestedDB.instance;

        /// <summary>
        /// Holds the only instance. It is built the first time NestedDB.instance is read, which is
        /// the first read of Instance. Until then, none of the rows are built.
        /// </summary>
        private class NestedDB
        {
            /// <summary>
            /// With an explicit static constructor, C# does not mark the type beforefieldinit. The
            /// runtime then runs the field initializer right before the first access to a member of
            /// NestedDB, and not at some earlier point of its own choosing.
            /// </summary>
            static NestedDB() { } // Empty explicit static constructor: not beforefieldinit.

            /// <summary>
            /// The runtime runs a static initializer only once, even with several threads, so the
            /// constructor above builds the table a single time. It is readonly, so the reference
            /// cannot be replaced after that.
            /// </summary>
            internal static readonly Patchkit instance = new Patchkit();
        }
    }
    
}
