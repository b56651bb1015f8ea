using Mivorio.GeradorArquivoTexto;
using System;

namespace Mivorio.Empresarial.Entities.Exportacoes.Dda.BancoDoBrasil.Segmentos
{
    /// <summary>
    /// Shared head of every segment 'B' line. It fixes positions 1 to 14 (bank, lot, record type 3,
    /// sequence) and the segment letter 'B' at position 14. Subclasses continue from Indice 6 at
    /// position 15, so a new variant must start its first field there and keep its ranges
    /// contiguous up to 241. NumeroBanco here is the integer 1 left-padded with '0' to width 3,
    /// which writes the same '001' that SegmentoA writes from a string.
    /// </summary>
    public class SegmentoB : ConteudoLinha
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
        /// Obrigatório o preenchimento com o código de segmento conforme informação que segue:
        /// Obrigatório o preenchimento com valor fixo ‘B’.
        /// </summary>
        [ValorTexto(Indice = 5, PosicaoInicial = 14, PosicaoFinal = 15, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string CodigoSegmentoRegistroDetalhe { get; } = "B";
        #endregion
        #region Construtor
        /// <summary>
        /// Declares no parameters. Both variants rely on it, so the head fields are initialised the
        /// same way whichever variant is built.
        /// </summary>
        public SegmentoB()
            : base("", false, false)
        { }
        #endregion
    }
    /// <summary>
    /// Segment 'B' variant with the beneficiary's registration and address, used for transfer
    /// credits. TipoInscricao takes 0 for exempt, 1 for CPF or 2 for CNPJ. NumeroInscricao is
    /// left-padded with zeros to 14 characters, so an 11-digit CPF gains three leading zeros.
    /// Abatimento, Desconto, Mora, Multa, Aviso and CodigoHistoricoCredito are get-only. The four
    /// amounts always write 15 zeros, and the credit history code always writes 0183.
    /// HorarioEnvioTED is an int under a text attribute, zero-filled on the left to width 4.
    /// </summary>
    public class SegmentoBComum : SegmentoB
    {
        /// <summary>
        /// TED/DOC e DOC - preencher com espaços.
        /// </summary>
        [ValorTexto(Indice = 6, PosicaoInicial = 15, PosicaoFinal = 18, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string Cnab { get; } = new String(' ', 3);

        /// <summary>
        /// Indicador que define a identificação da pessoa física ou jurídica do credor
        /// 0 – Isento
        /// 1 – CPF 
        /// 2 – CNPJ.
        /// </summary>
        [ValorNumerico(Indice = 7, PosicaoInicial = 18, PosicaoFinal = 19, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int TipoInscricao { get; set; } = new Int32();
        /// <summary>
        /// Número de Inscrição do beneficiário – 001 – CPF 002 – CNPJ Obs.: Incluir os zeros não significativos a esquerda do CPF.
        /// </summary>
        [ValorTexto(Indice = 8, PosicaoInicial = 19, PosicaoFinal = 33, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string NumeroInscricao { get; set; } = string.Empty;
        /// <summary>
        /// Logradouro do beneficiário.
        /// </summary>
        [ValorTexto(Indice = 9, PosicaoInicial = 33, PosicaoFinal = 63, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string Logradouro { get; set; } = String.Empty;
        /// <summary>
        /// Número correspondente ao logradouro.
        /// </summary>
        [ValorNumerico(Indice = 10, PosicaoInicial = 63, PosicaoFinal = 68, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int Numero { get; set; } = new Int32();
        /// <summary>
        /// Complemento correspondente ao logradouro.
        /// </summary>
        [ValorTexto(Indice = 11, PosicaoInicial = 68, PosicaoFinal = 83, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string Complemento { get; set; } = String.Empty;
        /// <summary>
        /// Bairro do beneficiário.
        /// </summary>
        [ValorTexto(Indice = 12, PosicaoInicial = 83, PosicaoFinal = 98, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string Bairro { get; set; } = String.Empty;
        /// <summary>
        /// Cidade do beneficiário.
        /// </summary>
        [ValorTexto(Indice = 13, PosicaoInicial = 98, PosicaoFinal = 118, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string Cidade { get; set; } = String.Empty;
        /// <summary>
        /// CEP da cidade do beneficiário.
        /// </summary>
        [ValorTexto(Indice = 14, PosicaoInicial = 118, PosicaoFinal = 123, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string Cep { get; set; } = String.Empty;
        /// <summary>
        /// Complemento do CEP.
        /// </summary>
        [ValorTexto(Indice = 15, PosicaoInicial = 123, PosicaoFinal = 126, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string ComplementoCep { get; set; } = String.Empty;
        /// <summary>
        /// Estado correspondente a cidade do beneficiário.
        /// </summary>
        [ValorTexto(Indice = 16, PosicaoInicial = 126, PosicaoFinal = 128, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string Estado { get; set; } = String.Empty;
        /// <summary>
        /// Data que o boleto ou o título pode ser pago com desconto em qualquer banco do sistema de compensação. Caso for débito, o campo deve ser preenchido 
        /// com zeros. Caso for crédito, o campo deve ser preenchido com espaços.
        /// </summary>
        [ValorTexto(Indice = 17, PosicaoInicial = 128, PosicaoFinal = 136, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string Vencimento { get; set; } = String.Empty;
        /// <summary>
        /// Valor nominal do boleto/título. Caso for crédito, o campo deve ser preenchido com zeros/branco.
        /// </summary>
        [ValorTexto(Indice = 18, PosicaoInicial = 136, PosicaoFinal = 151, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string ValorDocumento { get; set; } = String.Empty;
        /// <summary>
        /// Zeros ou valor do abatimento.
        /// </summary>
        [ValorNumerico(Indice = 19, PosicaoInicial = 151, PosicaoFinal = 166, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int Abatimento { get; } = new Int32();
        /// <summary>
        /// Zeros ou valor do desconto.
        /// </summary>
        [ValorNumerico(Indice = 20, PosicaoInicial = 166, PosicaoFinal = 181, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int Desconto { get; } = new Int32();
        /// <summary>
        /// Zeros ou valor da Mora (Juros).
        /// </summary>
        [ValorNumerico(Indice = 21, PosicaoInicial = 181, PosicaoFinal = 196, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int Mora { get; } = new Int32();
        /// <summary>
        /// Zeros ou valor da Multa.
        /// </summary>
        [ValorNumerico(Indice = 22, PosicaoInicial = 196, PosicaoFinal = 211, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int Multa { get; } = new Int32();
        /// <summary>
        /// Horário de envio da TED.
        /// HHMM Preenchimento: Espaços
        /// </summary>
        [ValorTexto(Indice = 23, PosicaoInicial = 211, PosicaoFinal = 215, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int HorarioEnvioTED { get; set; } = new Int32();
        /// <summary>
        /// Espaços
        /// </summary>
        [ValorTexto(Indice = 24, PosicaoInicial = 215, PosicaoFinal = 226, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string Filler { get; set; } = new String(' ', 11);
        /// <summary>
        /// O campo deve conter o código que determina o histórico do crédito em conta corrente, sendo que para Doc = 183 e Ted = 184.
        /// </summary>
        [ValorNumerico(Indice = 25, PosicaoInicial = 226, PosicaoFinal = 230, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int CodigoHistoricoCredito { get; } = 183;
        /// <summary>
        /// No retorno retornara 0 (zero) se a transferência ocorrer normalmente.
        /// A – Se o cliente informar código de finalidade de DOC incorreto.
        /// B – Se o cliente informar código de finalidade de TED incorreto.
        /// C – Se o cliente informar código de confirmação de Doc/TED inválido.
        /// Caso o cliente informar código de finalidade “incorreto” a DOC/TED será realizada. O campo deve ser preenchido com zeros.
        /// </summary>
        [ValorNumerico(Indice = 26, PosicaoInicial = 230, PosicaoFinal = 231, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int Aviso { get; } = new Int32();
        /// <summary>
        /// Ocorrências conforme informado no arquivo retorno.
        /// </summary>
        [ValorNumerico(Indice = 27, PosicaoInicial = 231, PosicaoFinal = 241, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public int Ocorrencias { get; set; } = new Int32();
        /// <summary>
        /// Assigns nothing beyond the initializers, so the address fields stay empty (written as
        /// padding) unless the caller sets them.
        /// </summary>
        public SegmentoBComum()
        {
        }
    }
    /// <summary>
    /// Segment 'B' variant for instant-payment (Pix) credits. It occupies positions 15 to 240 with
    /// the same total width as SegmentoBComum, so either variant can follow the same head. Which
    /// fields must be filled depends on FormaIniciacao. For 00 (manual) or 99 (other),
    /// TipoInscricao stays 0, and Informacao10, Informacao11 and IdentificacaoSPB stay blank. For
    /// 15 (static QR code), these fields carry the receiver's name and city separated by '/', and
    /// the ISPB of the receiver's account. ChavePix fills 99 positions (128 to 227) and is
    /// right-padded with spaces, so a short key is followed by blanks. Informacao10 is limited to
    /// 35 positions, so longer content must be cut to fit.
    /// </summary>
    public class SegmentoBPix : SegmentoB
    {
        /// <summary>
        /// Código indicador da iniciação do pagamento
        /// ‘00’ – Forma de iniciação Manual 
        /// ‘15’ – Forma de iniciação QR code Estático 
        /// ‘99’ – Outros (incluindo forma de iniciação Chave e QR Code Dinâmico)
        /// </summary>
        [ValorNumerico(Indice = 6, PosicaoInicial = 15, PosicaoFinal = 17, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int FormaIniciacao { get; set; } = new Int32();
        /// <summary>
        /// Deve ser informado ‘ ‘, para uso reservado do banco.
        /// </summary>
        [ValorTexto(Indice = 7, PosicaoInicial = 17, PosicaoFinal = 18, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string UsoReservadoDoBanco { get; } = new String(' ', 1);
        /// <summary>
        /// Indicador que define a identificação da pessoa física ou jurídica do favorecido <para uso de 012.03.003036 em diante>
        /// Deve ser preenchido apenas se ‘Forma de Iniciação’ for diferente de ‘00’ (Manual) e de ‘99’ (Outros), do contrário preencher com zeros.
        /// 1 – CPF Natural
        /// 2 – CNPJ
        /// </summary>
        [ValorNumerico(Indice = 8, PosicaoInicial = 18, PosicaoFinal = 19, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int TipoInscricao { get; set; } = new Int32();
        /// <summary>
        /// Número de Inscrição do beneficiário – 001 – CPF 002 – CNPJ Obs.: Incluir os zeros não significativos a esquerda do CPF.
        /// </summary>
        [ValorTexto(Indice = 9, PosicaoInicial = 19, PosicaoFinal = 33, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string NumeroInscricao { get; set; } = String.Empty;
        /// <summary>
        /// Preencher com espaços se ‘Forma de Iniciação’ preenchido com ‘00’ ou ‘99’.
        /// Se a ‘Forma de Iniciação’ for ‘15’ (QR Code Estático), conter as informações do nome do recebedor e cidade do recebedor, separados por barra “/”.
        /// Obs.:
        /// Para pagamentos por chave diversas da chave EVP, se houver nome social, enviar este nome Quando a informação contida nas posições 180 – 214 for maior do que 35, enviar as 35 primeiras posições da cidade maior posível.
        /// </summary>
        [ValorTexto(Indice = 10, PosicaoInicial = 33, PosicaoFinal = 68, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string Informacao10 { get; set; } = new String(' ', 1);
        /// <summary>
        /// Preencher com espaços se ‘Forma de Iniciação’ preenchido com ‘00’ ou ‘99’.
        /// Se a ‘Forma de Iniciação’ for ‘15’ (QR Code Estático), conter as informações do nome do recebedor e cidade do recebedor, separados por barra “/”.
        /// Obs.:
        /// Para pagamentos por chave diversas da chave EVP, se houver nome social, enviar este nome,
        /// Quando a informação contida nas posições 180 – 214 for maior do que 35, enviar as 35 primeiras posições da cidade maior posível.
        /// </summary>
        [ValorTexto(Indice = 11, PosicaoInicial = 68, PosicaoFinal = 128, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string Informacao11 { get; set; } = new String(' ', 1);
        /// <summary>
        /// Identificador da conta dessa transação, enquanto o identificador da conta, que resolve a transação, não está explícito.
        /// Observação: Para pagamentos por chave diversa da chave EVP, enviar o CPF ou CNPJ padded esquerda com zeros.
        /// </summary>
        [ValorTexto(Indice = 12, PosicaoInicial = 128, PosicaoFinal = 227, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string ChavePix { get; set; } = new String(' ', 1);
        /// <summary>
        /// Uso exclusivo Febraban/CNAB.
        /// Preencher com espaços.
        /// </summary>
        [ValorTexto(Indice = 13, PosicaoInicial = 227, PosicaoFinal = 233, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string UsoReservadoDoBanco2 { get; } = new String(' ', 1);
        /// <summary>
        /// Preencher com espaços se ‘Forma de Iniciação’ preenchido com ‘00’ ou ‘99’.
        /// Se a ‘Forma de Iniciação’ for ‘15’ (QR Code Estático), informe o código ISPB da “Conta do Recebedor”.
        /// Consulte um código ISPB no site do BCB.
        /// </summary>
        [ValorTexto(Indice = 14, PosicaoInicial = 233, PosicaoFinal = 241, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string IdentificacaoSPB { get; set; } = new String(' ', 1);
    }
}
