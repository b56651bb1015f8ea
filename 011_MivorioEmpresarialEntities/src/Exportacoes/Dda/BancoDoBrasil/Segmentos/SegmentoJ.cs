using Mivorio.GeradorArquivoTexto;
using System;

namespace Mivorio.Empresarial.Entities.Exportacoes.Dda.BancoDoBrasil.Segmentos
{
    /// <summary>
    /// One detail line of segment 'J' (bill payment by barcode). It has the same head layout as
    /// segment 'B' in positions 1 to 14, with 'J' at position 14. TipoMovimento has no initializer
    /// or setter, so it always writes 0. ValorDesconto, ValorMora and QuantidadeMoeda are get-only
    /// ints that always write 15 zeros each. CodigoMoeda always writes '09', and CodigoOcorrencia
    /// always writes ten zeros. The caller supplies CodigoBarras, left-padded with '0' to 44
    /// characters, and its default of "0" alone writes 44 zeros. DataVencimento and DataPagamento
    /// are 8-character strings, and ValorTitulo and ValorPagamento are 15-character strings, all
    /// left-padded with zeros. The caller must format them before assignment. ValorPagamento sits
    /// at positions 153 to 168, and other segments place their amount fields at different
    /// positions.
    /// </summary>
    public class SegmentoJ : ConteudoLinha
    {
        #region Propriedades
        /// <summary>
        /// Obrigatório o preenchimento com a identificação do banco que receberá a posição gerada. Campo fixo deve ser ‘001’.
        /// </summary>
        [ValorNumerico(Indice = 1, PosicaoInicial = 1, PosicaoFinal = 4, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int NumeroBanco { get; } = 1;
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
        public int NumeroRegistro { get; } = 3;
        /// <summary>
        /// Obrigatório o preenchimento com o número sequencial que caracteriza unicamente o registro dentro do lote (Nr. Seq. = 1, 2, 3, …, N)
        /// </summary>
        [ValorNumerico(Indice = 4, PosicaoInicial = 9, PosicaoFinal = 14, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int NumeroSequencialRegistroLote { get; set; } = new Int32();
        /// <summary>
        /// Obrigatório o preenchimento com valor fixo ‘J’.
        /// </summary>
        [ValorTexto(Indice = 5, PosicaoInicial = 14, PosicaoFinal = 15, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string CodigoSegmentoRegistroDetalhe { get; } = "J";
        /// <summary>
        /// Novo Pagamento = 00
        /// Informa detalhes sobre os valores dos juros moratórios, desconto ou abatimento, da multa e da Seção 254.
        /// Compensação eletrônica de cheques (estas informações são apresentadas no corpo do cheque,na forma de um texto padrão). caso o Código de Movimento seja 20, e o
        /// preenchimento deste campo poderá ser :
        /// 01 - Código de Barras
        /// 02- Número de Encaminhamento (número que pode ser apresentado no corpo d a relatório do cliente pa a agilizar a identificação de uma posição da relação).
        /// 03 - Número do Documento
        /// 04 – Número do Titulo
        /// 05 - Número do Título do Sacado
        /// Em caso de não utilização de nenhuma das opções descritas acima, preencher sempre com zero.
        /// </summary>
        [ValorNumerico(Indice = 6, PosicaoInicial = 15, PosicaoFinal = 16, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int TipoMovimento { get; }
        /// <summary>
        /// Obrigatório o preenchimento com o código do movimento.Preencher conforme a relação de códigos de movimento, informada no arquivo retorno, 
        /// </summary>
        [ValorNumerico(Indice = 7, PosicaoInicial = 16, PosicaoFinal = 18, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int CodigoInstrucaoMovimento { get; set; } = new Int32();
        /// <summary>
        /// Código de barras com a codificação do título que se pretende efetuar o pagamento.
        /// </summary>
        [ValorTexto(Indice = 8, PosicaoInicial = 18, PosicaoFinal = 62, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string CodigoBarras { get; set; } = "0";
        /// <summary>
        /// Nome do beneficiário do título.
        /// </summary>
        [ValorTexto(Indice = 9, PosicaoInicial = 62, PosicaoFinal = 92, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string NomeBeneficiario { get; set; } = String.Empty;
        /// <summary>
        /// Data de vencimento do titulo. Obter conforme o arquivo retorno.
        /// </summary>
        [ValorTexto(Indice = 10, PosicaoInicial = 92, PosicaoFinal = 100, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string DataVencimento { get; set; } = String.Empty;
        /// <summary>
        /// Valor do titulo, imprimir conforme o arquivo retorno.
        /// </summary>
        [ValorTexto(Indice = 11, PosicaoInicial = 100, PosicaoFinal = 115, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string ValorTitulo { get; set; } = String.Empty;
        /// <summary>
        /// Valor do desconto que deverá ser aplicado ao titulo (imprimir conforme o arquivo retorno).
        /// </summary>
        [ValorNumerico(Indice = 12, PosicaoInicial = 115, PosicaoFinal = 130, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int ValorDesconto { get; } = new Int32();
        /// <summary>
        /// Valor da mora que deverá ser aplicado ao titulo (imprimir conforme o arquivo retorno).
        /// </summary>
        [ValorNumerico(Indice = 13, PosicaoInicial = 130, PosicaoFinal = 145, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int ValorMora { get; } = new Int32();
        /// <summary>
        /// Data do pagamento do titulo.
        /// </summary>
        [ValorTexto(Indice = 14, PosicaoInicial = 145, PosicaoFinal = 153, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string DataPagamento { get; set; } = String.Empty;
        /// <summary>
        /// Valor do pagamento do titulo.
        /// </summary>
        [ValorTexto(Indice = 15, PosicaoInicial = 153, PosicaoFinal = 168, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string ValorPagamento { get; set; } = String.Empty;
        /// <summary>
        /// Campo com preenchimento obrigatório quando o tipo de moeda for representado por símbolo alfabético no Código de Barras, o preenchimento deste campo é obrigatório quando o
        /// Código de Movimento for ‘20’, nos demais casos, preencher sempre com zeros.
        /// </summary>
        [ValorNumerico(Indice = 16, PosicaoInicial = 168, PosicaoFinal = 183, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int QuantidadeMoeda { get; } = new Int32();
        /// <summary>
        /// Campo atualmente não utilizado, preencher com zeros. Número do documento de cobrança do cliente, algumas vezes é impresso na relação de pagamentos do cedente.
        /// </summary>
        [ValorTexto(Indice = 17, PosicaoInicial = 183, PosicaoFinal = 203, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string NumeroDocumentoEmpresa { get; set; } = String.Empty;
        /// <summary>
        /// Este campo não será verificado no sistema.
        /// </summary>
        [ValorTexto(Indice = 18, PosicaoInicial = 203, PosicaoFinal = 223, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string NumeroDocumentoBanco { get; } = new String(' ', 20);
        /// <summary>
        /// Campo com preenchimento obrigatório quando o tipo de moeda for representado por símbolo alfabético no Código de Barras.
        /// </summary>
        [ValorTexto(Indice = 19, PosicaoInicial = 223, PosicaoFinal = 225, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string CodigoMoeda { get; } = "09";
        /// <summary>
        /// Campos atualmente não utilizados, preencher com espaços.
        /// </summary>
        [ValorTexto(Indice = 20, PosicaoInicial = 225, PosicaoFinal = 231, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string CnabFebraban { get; } = new String(' ', 6);
        /// <summary>
        /// Preencher de acordo com os códigos de ocorrência constantes no arquivo retorno.
        /// </summary>
        [ValorTexto(Indice = 21, PosicaoInicial = 231, PosicaoFinal = 241, LadoPad = LadoPad.Direita, CaracterPad = '0')]
        public string CodigoOcorrencia { get; } = new String('0', 10);
        #endregion
        /// <summary>
        /// Takes no arguments. CodigoInstrucaoMovimento defaults to 0 and must be set for each
        /// payment with the codes given in the arrival file.
        /// </summary>
        public SegmentoJ()
            : base("", false, false)
        { 
        }
    }
}
