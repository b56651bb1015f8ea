/*
 * Maps bank names to their numeric codes, so casting between int and this enum yields the code
 * itself. The list is partial and not in numeric order. Casting a code that is not listed gives an
 * unnamed value, and 0 is not a member, so a default-initialised field names no bank.
 */
namespace Mivorio.Empresarial.Utilitarios.Enums
{
    /// <summary>
    /// Relação de todos os bancos possíveis, de acordo com o código fornecido pelo banco central. 
    /// </summary>
    public enum ECodigoBacen
    {
        /// <summary>
        /// The leading zero in 01 is only formatting: C# has no octal literals, so the value is 1,
        /// and any three-digit text form must be padded by the caller.
        /// </summary>
        BancoDoBrasil = 01,

        BancoDaAmazonia = 03,

        BancoDoNordeste = 04,

        BancoSantanderMeridional = 08,

        Banestes = 21,

        BancoDePernambuco = 24,

        BancoAlfa = 25,

        BancoDeSantaCatarina = 27,

        BancoBanerj = 29,

        BancoBeg = 31,

        BancoSantander = 33,

        BancoDoCeara = 35,

        BancoDoMaranhao = 36,

        BancoDoPara = 37,

        BancoBanestado = 38,

        BancoDoPiaui = 39,

        BancoCargill = 40,

        BancoDoRioGrandeDoSul = 41,

        BancoBva = 44,

        BancoOpportunity = 45,

        BancoDeSergipe = 47,

        BancoBemge = 48,

        Banco1Net = 62,

        BancoIbi = 63,

        BRB = 70,

        /// <summary>
        /// From here on codes have three digits, so a fixed two-digit format cannot hold them.
        /// </summary>
        CaixaEconomicaFederal = 104,

        BancoBbm = 107,

        BancoBnl = 116,

        NossaCaixa = 151,

        BancoFinasa = 175,

        BancoItauBba = 184,

        BancoInterAmericanExpress = 204,

        BancoPactual = 208,

        DresdnerBank = 210,

        BancoMatone = 212,

        BancoArbi = 213,

        BancoDibens = 214,

        BancoSudameris = 215,

        BancoJohnDeere = 217,

        BancoBonsucesso = 218,

        BancoZogbi = 219,

        BancoCreditLyonnais = 222,

        BancoFibra = 224,

        BancoBrascan = 225,

        BancoCruzeiroDoSul = 229,

        Unicard = 230,

        BancoGeCapital = 233,

        BancoBradesco = 237,

        BancoDeCreditoRealMG = 240,

        BancoClassico = 241,

        BancoMaxima = 243,

        BancoAbcBrasil = 246,

        BancoUbs = 247,

        BancoBoavista = 248,

        BancoInvestcred = 249,

        BancoSchahin = 250,

        BancoFininvest = 252,

        ParanaBanco = 254,

        BancoCacique = 263,

        BancoFator = 265,

        BancoCedula = 266,

        BancoBcn = 291,

        BancoDeLaNacionArgentina = 300,

        BancoBmg = 318,

        BancoIndustrialComercial = 320,

        BancoItau = 341,

        BancoSudamerisBrasil = 347,

        BancoSantanderBrasil = 351,

        BancoAbnAmroReal = 356,

        BancoSocieteGenerale = 366,

        BancoWestlb = 370,

        BancoJPMorgan = 376,

        BancoMercantil = 389,

        BancoMercantilSP = 392,

        BancoBmc = 394,

        HSBC = 399,

        Unibanco = 409,

        BancoCapital = 412,

        BancoSafra = 422,

        BancoRural = 453,

        BancoTokyoMitsubishi = 456,

        BancoSumitomoMitsui = 464,

        LloydsTsb = 472,

        Citibank = 477,

        BankBoston = 479,

        DeutscheBank = 487,

        JPMorganChase = 488,

        ING = 492,

        BancoUnion = 493,

        BancoRepublicaUruguai = 494,

        BancoProvinciaBuenosAires = 495,

        BancoUno = 496,

        BancoCreditSuisse = 505,

        BancoLusoBrasileiro = 600,

        BancoIndustrialBrasil = 604,

        BancoVr = 610,

        BancoPaulista = 611,

        BancoGuanabara = 612,

        BancoPecunia = 613,

        BancoPanamericano = 623,

        BancoFicsa = 626,

        BancoIntercap = 630,

        BancoRendimento = 633,

        BancoTriangulo = 634,

        BancoSofisa = 637,

        BancoProsper = 638,

        BancoAlvorada = 641,

        BancoPine = 643,

        BancoPebb = 650,

        BancoIndusval = 653,

        BancoAjRenner = 654,

        BancoVotorantim = 655,

        BancoSantos = 702,

        BancoDaycoval = 707,

        BancoBanifPrimus = 719,

        BancoCredibel = 721,

        BancoGerdau = 734,

        BancoPottencial = 735,

        BancoMorada = 738,

        BancoBgn = 739,

        BancoBarclays = 740,

        BancoRibeiraoPreto = 741,

        BancoEmblema = 743,

        /// <summary>
        /// BankBostonNA (744) and BankBoston (479) are distinct members with different codes, as
        /// are BancoCitibank (745) and Citibank (477), so lookups by name must pick the intended
        /// one.
        /// </summary>
        BankBostonNA = 744,

        BancoCitibank = 745,

        BancoModal = 746,

        BancoRabobank = 747,

        BancoSicredi = 748,

        BancoSimples = 749,

        DresdnerBankBrasil = 751,

        BancoBnpParibas = 752,

        BancoComercialUruguai = 753,

        BancoCooperativoBrasil = 756,

        BancoKeb = 757,

        /// <summary>
        /// These last four break the ascending order. Position carries no meaning, and
        /// Enum.GetValues still returns members sorted by value, which places Cresol and Unicred
        /// between 116 and 151.
        /// </summary>
        Unicred = 136,

        /// <summary>
        /// 084 is the decimal 84 and 077 below is 77; neither is an octal value.
        /// </summary>
        Uniprime = 084,

        BancoInter = 077,

        Cresol = 133
    }
}
