/*
 * Declares the shared enums for states, NFSe status, weapons, e-commerce, delivery failures, note
 * fields, addresses, payment and service kinds. Most carry explicit numbers or Description labels
 * that UtilitarioEnum reads. Where members have no number, declaration order fixes it, and several
 * enums give two names one number.
 */
using System.ComponentModel;

namespace Mivorio.Empresarial.BD.Enumeradores;

/// <summary>
/// These numbers differ from EstadoEnum, so a cast between the two keeps the number, not the state:
/// AC here is 12, and (EstadoEnum)12 is MG.
/// </summary>
public enum EstadosNFeEnum
{
    AC = 12,   
    AL = 27,
    AP = 16,   
    AM = 13,   
    BA = 29,
    CE = 23,  
    DF = 53,   
    ES = 32,   
    GO = 52,  
    MA = 21,   
    MT = 51,  
    MS = 50,  
    MG = 31,   
    PA = 15,   
    PB = 25,   
    PR = 41,   
    PE = 26,   
    PI = 22, 
    RJ = 33,  
    RN = 24,   
    RS = 43,   
    RO = 11,   
    RR = 14,   
    SC = 42,  
    SP = 35,   
    SE = 28,
    TO = 17,
}

/// <summary>
/// Pendente is set to 1 and the rest count up, so Processado is 4 and Cancelado is 5; the default
/// value 0 names no member.
/// </summary>
public enum StatusNfse
{
    Pendente = 1,
    Processando,
    Erro,
    Processado,
    Cancelado
}

public enum ETipoNegociacaoArmamento
    {
        CE,
        EX,
        PF,
        PJ,
    }
/// <summary>
/// The single-letter members are numbered 0 to 7 in order, so V is the default.
/// </summary>
public enum ESituacaoArmamento
    {
        V,
        D,
        E,
        M,
        O,
        R,
        S,
        T,
    }
public enum ControleArmamento
{
    Nao,
    Arma,
    Municao
}
/// <summary>
/// NaoInformado is 0, so it is also the value when nothing is chosen.
/// </summary>
public enum TipoBuscaAutomaticaLote
{
    NaoInformado,
    DataEntrada,
    DataValidade,
}

/// <summary>
/// Each Description starts with the member's own number, and ObterEnumeradorDescricao matches the
/// whole text. So "2 - Imune" finds Imune, while "Imune" alone throws.
/// </summary>
public enum TipoTributacaoPrestadorEnum
    {
        [Description("0 - Nenhum.")]
        Nenhum = 0,
        [Description("1 - Isento de ISS")]
        IsentoISS = 1,
        [Description("2 - Imune")]
        Imune = 2,
        [Description("3 - Não Incidencia no Município")]
        NaoIncidenciaNoMunicipio = 3,
        [Description("4 - Não Trivutável")]
        NaoTributavel = 4,
        [Description("5 - Retido")]
        Retido = 5,
        [Description("6 - Tributável Dentro do Município")]
        TributavelDentroDoMunicipio = 6,
        [Description("7 - Tributável Fora do Município")]
        TributavelForaDoMunicipio = 7,
        [Description("8 - Tributável Dentro do Município pelo Tomador")]
        TributavelDentroDoMunicipioPeloTomador = 8
    }
/// <summary>
/// Ecommerce is set to 3. Nenhum (no platform) has no stored number anywhere: it takes the free 2.
/// </summary>
public enum ETipoPlataformaIntegracao
{
    /// <summary>
    /// Mercos and PluggTo take 0 and 1 from their place, so moving them changes the stored numbers.
    /// </summary>
    Mercos,
    PluggTo,
    Nenhum = 2,
    Ecommerce = 3
}
public enum EStatusEcommerce
{
    /// <summary>
    /// Nenhum is 0, and the rest follow from the set numbers: PagamentoEmAnalise is 3,
    /// PagamentoDevolvido 7, PedidoEfetuado 9, PedidoEntregue 14 and EmProducao 17.
    /// </summary>
    Nenhum,
    AguardandoPagamento = 2,
    PagamentoEmAnalise,
    PedidoPago,
    PagamentoEmDisputa = 6,
    PagamentoDevolvido,
    PedidoCancelado,
    PedidoEfetuado,
    PedidoEnviado = 11,
    PedidoProntoParaRetirada = 13,
    PedidoEntregue,
    PedidoEmSeparacao,
    PagamentoEmChargeback,
    EmProducao,
    // Names of the PluggTo order import joined to these codes; AguardandoReembolso is new.
    Aprovado = PedidoPago,
    Cancelado = PedidoCancelado,
    CanceladoReembolso = PagamentoDevolvido,
    CompraPendente = PedidoEfetuado,
    Arbitragem = PagamentoEmDisputa,
    Finalizado = PedidoEntregue,
    AguardandoReembolso = 18
}
/// <summary>
/// Numbering starts at 1, so 0 names no member, and ObterDescricao on 0 returns "0".
/// </summary>
public enum EMotivoInsucessoEntrega
    {
        [Description("Recebedor não encontrado")]
        RecebedorNaoEncontrado = 1,

        [Description("Recusa do recebedor")]
        RecusaDoRecebedor = 2,

        [Description("Endereço inexistente")]
        EnderecoInexistente = 3,

        [Description("Outros (justificativa obrigatória)")]
        Outros = 4
    }
public enum EOrigemInsucessoEntrega
    {
        [Description("NFe")]
        NFe = 0,

        [Description("CTe")]
        CTe = 1
    }

public enum EOrigemMaterial
    {
        /// <summary>
        /// No member has a set number, so the trailing comments hold only while this order is kept.
        /// </summary>
        Nacional, // 0
        EstrangeiraDireta, //1
        EstrangeiraMercadoInterno, //2
        NacionalConteudoImportacaoSuperiorQuarentaPorCento, //3
        NacionalConformidadeProcessosProdutivos, //4
        NacionalConteudoImportacaoInferiorQuarentaPorCento, //5
        EstrangeiraImportacaoDireta, //6
        EstrangeiraMercadoInternoCAMEX, //7
        NacionalConteudoImportacaoSuperiorSetentaPorCento //8
    }
public enum EOutrasNotasTipoNfe
    {
        /// <summary>
        /// The numbers jump 1, 3, 5, 6, 7, so a cast of 2 or 4 gives a value with no name and no
        /// Description.
        /// </summary>
        [Description("Normal")]
        Normal = 1,
        [Description("Contingência - SCAN")]
        ContingenciaScan = 3,
        [Description("Contingência - FS DA")]
        ContingenciaFsDa = 5,
        [Description("Contingência - SVC-AN")]
        ContingenciaSvcAn = 6,
        [Description("Contingência - SVC-RS")]
        ContingenciaSvcRs = 7
    }
public enum EOutrasNotasFinalidadeNfe
    {
        [Description("Normal")]
        Normal = 1,

        [Description("Complementar")]
        Complementar = 2,

        [Description("Ajustes")]
        Ajustes = 3,

        [Description("Devolução de Mercadoria")]
        DevolucaoMercadoria = 4

    }
public enum EOutrasNotasIndicadorPresenca
    {
         /// <summary>
         /// Counts 0 to 5, then jumps to 9 for OperacaoNaoPresencial.
         /// </summary>
         [Description("Não se aplica")]
        NaoSeAplica = 0,

    [Description("Operação presencial")]
    OperacaoPresencial = 1,

    [Description("Operação não presencial, pela Internet")]
    OperacaoNaoPresencialPelaInternet = 2, 

    [Description("Operação não presencial, Teleatendimento")]
    OperacaoNaoPresencialTeleatendimento = 3,

    [Description("NFC-e em operação com entrega a domicílio")]
    NfceEmOperacaoComEntregaADomicilio = 4,

    [Description("Operação presencial, fora do estabelecimento")]
    OperacaoPresencialForaDoEstabelecimento = 5,

    [Description("Operação não presencial, outros")]
    OperacaoNaoPresencial = 9 

    }
public enum EOutrasNotasDestinoOperacao
    {
        /// <summary>
        /// Nenhum, at 0, is also the default, labelled as not configured.
        /// </summary>
        [Description("Não Configurado")]
        Nenhum = 0,
        [Description("Operação Interna")]
        OperacaoInterna = 1,
        [Description("Operação Interestadual")]
        OperacaoInterestadual = 2,
        [Description("Operação com Exterior")]
        OperacaoExterior = 3
    }
public enum EOutrasNotasFinalidadeConsumo
    {
        /// <summary>
        /// Skips 4: Outros is 3 and TratamentoDeAfluentesEEfluentes is 5.
        /// </summary>
        [Description("Nenhum")]
        Nenhum = 0,
        [Description("Limpeza e Manutenção")]
        LimpezaEManutencao = 1,
        [Description("Análises Laboratoriais")]
        AnalisesLaboratoriais = 2,
        [Description("Outros")]
            Outros = 3 ,
        [Description("Tratamento de Afluentes e Efluentes")]
        TratamentoDeAfluentesEEfluentes = 5
    }
public enum ENaoSim
{
    Nao,
    Sim 
}
public enum ETransacaoNatureza
{
    /// <summary>
    /// Numbering starts at 1, so the default 0 is neither entry nor exit.
    /// </summary>
    Entrada = 1,
    Saida = 2
}
public enum TipoLogradouroNFSe
{
    /// <summary>
    /// Numbered 1 to 16. The member names carry accents, so ToString returns text such as
    /// "Chácara".
    /// </summary>
    Alameda = 1,
    Avenida = 2,
    Chácara = 3,
    Colônia1 = 4,
    Condomínio = 5,
    Eqnp = 6,
    Estância = 7,
    Estrada = 8,
    Fazenda = 9,
    Praça = 10,
    Prolongamento = 11,
    Rodovia = 12,
    Rua = 13,
    Sítio = 14,
    Travessa = 15,
    Vicinal = 16
}
public enum TipoBairroNFSe
{
    Bairro = 1,
    Bosque = 2,
    Chácara = 3,
    Conjunto = 4,
    Desmembramento = 5,
    Distrito = 6,
    Favela = 7,
    Fazenda = 8,
    Gleba = 9,
    Horto = 10,
    Jardim = 11,
    Loteamento = 12,
    Núcleo = 13,
    Parque = 14,
    Residencial = 15,
    Sítio = 16,
    Tropical = 17,
    Vila = 18,
    Zona = 19,
    Centro = 20,
    Setor = 21
}
public enum TipoPagamento
        {
            AVista,
            APrazo,
            Outros,
            Cartao,
            Todos,
            // The PluggTo order import's card kinds: both are card methods.
            Credito = Cartao,
            Debito = Cartao
        }
public enum TipoServico
        {
            /// <summary>
            /// Several names share numbers: 200 for NotaEntrada and OutrasNotaEntrada, and 201 for
            /// NotaSaida, OutrasNotaSaida, LancamentosCTE and NfceFce. A switch cannot list two of
            /// them as separate cases.
            /// </summary>
            PlanoContasERP = 1,
            LancamentoContabil = 100,
            NotaEntrada = 200,
            OutrasNotaEntrada = 200,
            NotaSaida = 201,
            OutrasNotaSaida = 201,
            LancamentosCTE = 201,
            DuplicataApagar = 202,
            DuplicataAreber = 203,
            Pdv = 210,
            Inventario = 300,
            PagamentoFornecedor = 301,
            NfceFce = 201
        }
