using Mivorio.GeradorArquivoTexto;
using System;
using System.Linq;

namespace Mivorio.Empresarial.Entities.Exportacoes.Dda.BancoDoBrasil.Segmentos
{
    public class SegmentoA : ConteudoLinha
    {
        #region Propriedades
        /// <summary>
        /// Obrigatório o preenchimento com a identificação do banco que receberá a posição gerada. Campo fixo deve ser ‘001’.
        /// </summary>
        [ValorTexto(Indice = 1, PosicaoInicial = 1, PosicaoFinal = 4)]
        public string NumeroBanco { get; } = "001";

        /// <summary>
        ///  Obrigatório o preenchimento com “lote de serviço” utilizado pelo cliente no arquivo. No caso da
        ///  extensão ao número 5CB do Padrão FEBRABAN, o preenchimento deve ser numérico e idêntico ao informado no Registro Header Lote.
        /// </summary>
        [ValorNumerico(Indice = 2, PosicaoInicial = 4, PosicaoFinal = 8, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int NumeroLote { get; set; } = new Int32();
        /// <summary>
        /// Obrigatório o preenchimento com valor fixo ‘3’.
        /// </summary>
        [ValorNumerico(Indice = 3, PosicaoInicial = 8, PosicaoFinal = 9, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int TipoRegistro { get; } = 3;
        /// <summary>
        /// Obrigatório o preenchimento com o número sequencial que caracteriza unicamente o registro dentro do lote (Nr. Seq. = 1, 2, 3, …, N)
        /// </summary>
        [ValorNumerico(Indice = 4, PosicaoInicial = 9, PosicaoFinal = 14, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int NumeroSequencialRegistroLote { get; set; } = new Int32();
        /// <summary>
        /// Obrigatório o preenchimento com valor fixo ‘A’.
        /// </summary>
        [ValorTexto(Indice = 5, PosicaoInicial = 14, PosicaoFinal = 15, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string Segmento { get; } = "A";
        /// <summary>
        /// Obrigatório o preenchimento com o código do movimento.Preencher conforme a relação de códigos de movimento, informada no arquivo retorno, 
        /// inserir ’001′ para crédito a favor do beneficiário e ’003′ para Doc/Ted
        /// </summary>
        [ValorTexto(Indice = 6, PosicaoInicial = 15, PosicaoFinal = 16, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string TipoMovimento { get; set; } = String.Empty;
        /// <summary>
        /// Obrigatório o preenchimento somente quando houver necessidade de informar tipo de finalidade de DOC ou TED.
        /// Caso contrário, preencher com zeros. O valor “99” deve ser informado quando o código de movimento for igual a 001.
        /// </summary>
        [ValorTexto(Indice = 7, PosicaoInicial = 16, PosicaoFinal = 18, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string CodigoInstrucaoMovimento { get; set; } = String.Empty;
        /// <summary>
        /// O preenchimento deste campo depende da câmera de compensação. Cujo preenchimento será o ISPB do banco favorecido (TED) ou o nome do favorecido (DOC). Para operações de crédito, preencher com “000”.
        /// </summary>        
        [ValorNumerico(Indice = 8, PosicaoInicial = 18, PosicaoFinal = 21, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int CodigoCamaraCentralizadora { get; set; } = 700;
        /// <summary>
        /// Código do banco destinatário (BACEN). Obs.: Neste caso o Banco do Brasil credita o valor em qualquer instituição financeira. 
        /// Página 54 de 345 Febraban – Especificação Técnica CNAB 150 [240] posições. Vs12.4 08/10/2014 Câmara Brasileira de Liquidação e Custódia (CBLC)
        /// </summary>
        [ValorTexto(Indice = 9, PosicaoInicial = 21, PosicaoFinal = 24, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string CodigoBancoFavorecido { get; set; } = String.Empty;
        /// <summary>
        /// Número da agência de onde será debitado o valor. Número da agência de destino. Obs.: Caso o código do banco destinatário não for "001" (Banco do Brasil), agência + dv from igual a "00000" neste arquivo.
        /// </summary>
        [ValorTexto(Indice = 10, PosicaoInicial = 24, PosicaoFinal = 29, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string CodigoAgencia { get; set; } = String.Empty;
        /// <summary>
        /// Dígito da agência de origem do crédito. As posições 29 e 30 (dígito da) do Header de Arquivo serão utilizadas de acordo com a instrução de débito, crédito ou DOC.
        /// Devem ser informados conforme a relação da Região de Compensação, presente no Guia de orientação para cobrança de Tarifas.
        /// </summary>
        [ValorTexto(Indice = 11, PosicaoInicial = 29, PosicaoFinal = 30, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string CodigoDigitoAgencia { get; set; } = " ";
        /// <summary>
        /// Número da conta corrente e seu respectivo DV., que será debitada. Número da Conta / Poupança. Preencher à esquerda com zeros não significativos.
        /// </summary>
        [ValorTexto(Indice = 12, PosicaoInicial = 30, PosicaoFinal = 42, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string NumeroContaCorrente { get; set; } = String.Empty;
        /// <summary>
        /// Número da conta corrente e seu respectivo DV., que será debitada. Número da Conta / Poupança. Preencher à esquerda com zeros não significativos.
        /// </summary>
        [ValorTexto(Indice = 13, PosicaoInicial = 42, PosicaoFinal = 43, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string NumeroDigitoContaCorrente { get; set; } = String.Empty;
        /// <summary>
        /// Soma das DV’s da Agência e da Conta mais o número de DV da Convenia na modalidade “Dose Flex” o dígito verificador da conta corrente do Dose Flex será contemplando na soma das DVs.
        /// </summary>
        [ValorTexto(Indice = 14, PosicaoInicial = 43, PosicaoFinal = 44, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string NumeroDigitoContaAgenciaConta { get; set; } = String.Empty;
        /// <summary>
        /// Nome constante da lista de compromissos o mesmo nome cadastrado no Caderno de Instruções da Convenia
        /// </summary>
        [ValorTexto(Indice = 15, PosicaoInicial = 44, PosicaoFinal = 74, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string NomeFavorecido { get; set; } = String.Empty;
        /// <summary>
        /// Campo para preenchimento livre do cedente destinado a identificar o lançamento.
        /// </summary>
        [ValorTexto(Indice = 16, PosicaoInicial = 74, PosicaoFinal = 94, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string SeuNumero { get; set; } = String.Empty;
        /// <summary>
        /// Data de Pagamento - Deve ser informada de acordo com as regras de formatação do padrão Febraban (DDMMAAAA).
        /// </summary>
        [ValorTexto(Indice = 17, PosicaoInicial = 94, PosicaoFinal = 102, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string DataPagamento { get; set; } = String.Empty;
        /// <summary>
        /// Esse campo “Tipo de Moeda” no “Pagamento em 5CB” deve ser preenchido com a sigla “BRL”. Essa mudança visa mitigar dúvidas com o uso do campo “Tipo de Moeda”.
        /// </summary>
        [ValorTexto(Indice = 18, PosicaoInicial = 102, PosicaoFinal = 105, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string TipoMoeda { get; } = "BRL";
        /// <summary>
        /// Quantidade de Moeda ou Quant. de Etíqueta (em store labels). Obs.: conforme o layout Febraban.
        /// </summary>
        [ValorTexto(Indice = 19, PosicaoInicial = 105, PosicaoFinal = 120, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string QuantidadeMoeda { get; set; } = String.Empty;
        /// <summary>
        /// Valor Real do Crédito ou do Débito. Obs.: Valor no Crédito = VALOR TOTAL DA LIQUIDAÇÃO (Valor Bruto – Retenção). Valor no Débito = MESMO CONTEÚDO DA POSIÇÃO 121 A 135.
        /// </summary>
        [ValorTexto(Indice = 20, PosicaoInicial = 120, PosicaoFinal = 135, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string ValorPagamento { get; set; } = String.Empty;
        /// <summary>
        /// Sequencial, auto-incremento, a cada novo registro no lançamento.
        /// </summary>
        [ValorTexto(Indice = 21, PosicaoInicial = 135, PosicaoFinal = 155, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string NossoNumero { get; set; } = String.Empty;
        /// <summary>
        /// Data de Pagamento - Deve ser informada de acordo com as regras de formatação do padrão Febraban (DDMMAAAA).
        /// </summary>        
        [ValorTexto(Indice = 22, PosicaoInicial = 155, PosicaoFinal = 163, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string DataReal { get; set; } = " ";
        /// <summary>
        /// Valor real da efetivação do crédito ou do débito.
        /// </summary>
        [ValorTexto(Indice = 23, PosicaoInicial = 163, PosicaoFinal = 178, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string ValorReal { get; set; } = " ";
        /// <summary>
        /// Campo alfanumérico referente à informações do pagamento corrente.
        /// </summary>
        [ValorTexto(Indice = 24, PosicaoInicial = 178, PosicaoFinal = 218, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string Informacoes2 { get; set; } = String.Empty;
        /// <summary>
        /// Reservado ao Setor Pagamentos. O preenchimento depende da câmera centralizadora. Preenchido com espaços (ocorrências 218 a 219)
        /// </summary>
        [ValorTexto(Indice = 25, PosicaoInicial = 218, PosicaoFinal = 220, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string Filler { get; set; } = " ";
        /// <summary>
        /// Obs.: Campo opcional para instituição de TED e DOC.
        /// </summary>
        [ValorTexto(Indice = 26, PosicaoInicial = 220, PosicaoFinal = 225, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string CodigoFinalidadeTed { get; set; } = String.Empty;
        /// <summary>
        /// TED – preenchimento obrigatório quando o código finalidade da TED não for informado (preenchimento pode ser feito conforme o Guia de orientação para instituição de TED). DOC – campo opcional.
        /// </summary>
        [ValorTexto(Indice = 27, PosicaoInicial = 225, PosicaoFinal = 227, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string CodigoFinalidadeComplementar { get; set; } = "CC";
        /// <summary>
        /// Uso exclusivo interno do Cooperado. Preenchimento: Espaços
        /// </summary>
        [ValorTexto(Indice = 28, PosicaoInicial = 227, PosicaoFinal = 230, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string UsoExclusivoSicredi { get; } = new String(' ', 1);
        /// <summary>
        /// No retorno retornara 0 (zero) - se a transferência ocorrer normalmente, 1 – se o cliente informar código de finalidade de DOC incorreto, 
        /// 2 – se o cliente informar código de finalidade TED incorreto, 9 – se ocorrer para as duas situações anteriores, ou “b” – se o cliente 
        /// informar código de confirmação Doc/Ted inválido.
        /// Caso o cliente informar código Finalidade Incorreto, a DOC/TED será realizada, com finalidade padrão (‘11’ – Transferência entre contas do 
        /// próprio titular).O campo deve ser preenchido com zeros.
        /// </summary>
        [ValorTexto(Indice = 29, PosicaoInicial = 230, PosicaoFinal = 231, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string Aviso { get; set; } = String.Empty;
        /// <summary>
        /// Campo para uso exclusivo Febraban. Preenchimento: Espaços
        /// </summary>
        [ValorTexto(Indice = 30, PosicaoInicial = 231, PosicaoFinal = 241, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string Ocorrencias { get; } = new String(' ', 1);
        #endregion
        /// <summary>
        /// Takes no arguments, so every field keeps its initializer until the caller assigns it.
        /// The fixed values ('001', '3', 'A', 'BRL') therefore appear in every record.
        /// TipoMovimento and CodigoInstrucaoMovimento must be set to the movement codes in the
        /// comments above, or they are written as zeros only.
        /// </summary>
        public SegmentoA()
            : base("", false, false)
        { 
        }
    }
}
