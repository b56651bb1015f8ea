using Mivorio.GeradorArquivoTexto;

namespace Mivorio.Empresarial.Entities.Exportacoes.Dda.Santander.Segmentos
{
    /// <summary>
    /// * Segmento J
    /// </summary>
    public class SegmentoJ52 : ConteudoLinha
    {
        /// <summary>
        /// NUMERO DO BANCO NA CAMARA DE COMPENSAÇÃO
        /// </summary>
        [ValorNumerico(Indice = 1, PosicaoInicial = 1, PosicaoFinal = 4, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int NumeroBanco { get; } = 33;

        /// <summary>
        /// NÚMERO DO LOTE DE SERVIÇO
        /// </summary>
        [ValorNumerico(Indice = 2, PosicaoInicial = 4, PosicaoFinal = 8, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int NumeroLote { get; set; }

        /// <summary>
        /// NÚMERO SEQUÊNCIAL DO TIPO DE REGISTRO
        /// </summary>
        [ValorNumerico(Indice = 3, PosicaoInicial = 8, PosicaoFinal = 9, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int NumeroRegistro { get; } = 3;

        /// <summary>
        /// NÚMERO SEQUÊNCIAL DO REGISTRO NO LOTE
        /// </summary>
        [ValorNumerico(Indice = 4, PosicaoInicial = 9, PosicaoFinal = 14, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int NumeroSequencialRegistroLote { get; set; }

        /// <summary>
        /// CÓDIGO DO SEGMENTO REGISTRO DETALHE
        /// </summary>
        [ValorTexto(Indice = 5, PosicaoInicial = 14, PosicaoFinal = 15, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string CodigoSegmentoRegistroDetalhe { get; } = "J";

        /// <summary>
        /// CNAB
        /// </summary>
        [ValorTexto(Indice = 6, PosicaoInicial = 15, PosicaoFinal = 16, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string Cnab { get; } = new string(' ', 1);

        /// <summary>
        /// CÓDIGO DE MOVIMENTO REMESSA
        /// </summary>
        [ValorTexto(Indice = 7, PosicaoInicial = 16, PosicaoFinal = 18, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string CodigoMovimentoRemessa { get; set; }

        /// <summary>
        /// CÓDIGO DO REGISTRO OPCIONAL / EXTENDIDO
        /// </summary>
        [ValorNumerico(Indice = 8, PosicaoInicial = 18, PosicaoFinal = 20, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int CodigoRegistroOpcional { get; } = 52;

        /// <summary>
        /// PAGADOR - INSCRIÇÃO - TIPO (1=CPF, 2-CNPJ)
        /// </summary>
        [ValorNumerico(Indice = 9, PosicaoInicial = 20, PosicaoFinal = 21, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int PagadorInscricaoTipo { get; set; }

        /// <summary>
        /// PAGADOR - INSCRIÇÃO
        /// </summary>
        [ValorTexto(Indice = 10, PosicaoInicial = 21, PosicaoFinal = 36, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string PagadorInscricaoNumero { get; set; }

        /// <summary>
        /// PAGADOR - NOME
        /// </summary>
        [ValorTexto(Indice = 11, PosicaoInicial = 36, PosicaoFinal = 76, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string PagadorNome { get; set; }

        /// <summary>
        /// BENEFICIÁRIO - INSCRIÇÃO - TIPO (1=CPF, 2-CNPJ)
        /// </summary>
        [ValorNumerico(Indice = 12, PosicaoInicial = 76, PosicaoFinal = 77, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int BeneficiarioInscricaoTipo { get; set; }

        /// <summary>
        /// BENEFICIÁRIO - INSCRIÇÃO
        /// </summary>
        [ValorTexto(Indice = 13, PosicaoInicial = 77, PosicaoFinal = 92, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string BeneficiarioInscricaoNumero { get; set; }

        /// <summary>
        /// BENEFICIÁRIO - NOME
        /// </summary>
        [ValorTexto(Indice = 14, PosicaoInicial = 92, PosicaoFinal = 132, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string BeneficiarioNome { get; set; }

        /// <summary>
        /// PAGADORR - INSCRIÇÃO - TIPO (1=CPF, 2-CNPJ)
        /// </summary>
        [ValorNumerico(Indice = 15, PosicaoInicial = 132, PosicaoFinal = 133, LadoPad = LadoPad.Direita, CaracterPad = '0')]
        public int PagadorrInscricaoTipo { get; set; }

        /// <summary>
        /// PAGADORR - INSCRIÇÃO
        /// </summary>
        [ValorTexto(Indice = 16, PosicaoInicial = 133, PosicaoFinal = 148, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string PagadorrInscricaoNumero { get; set; }

        /// <summary>
        /// PAGADORR - NOME
        /// </summary>
        [ValorTexto(Indice = 17, PosicaoInicial = 148, PosicaoFinal = 188, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string PagadorrNome { get; set; }

        /// <summary>
        /// CNAB
        /// </summary>
        [ValorTexto(Indice = 18, PosicaoInicial = 188, PosicaoFinal = 241, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string CnabFebraban { get; } = new string(' ', 30);

        /// <summary>
        /// Positions read as a half-open range: a field runs from PosicaoInicial up to, but not
        /// including, PosicaoFinal. Each field's PosicaoFinal is the next field's PosicaoInicial,
        /// so the widths chain with no gaps. The bank number spans 1 to 4, a width of 3, so 33
        /// padded with '0' is written as "033". Every segment class here passes the same arguments
        /// to ConteudoLinha. If one field's range is moved, the next field's start must move with
        /// it, or the columns after it shift.
        /// </summary>
        public SegmentoJ52() : base("", false, false) { }
    }

    /// <summary>
    /// * SISPAG (Novo Padrão FEBRABAN) Arrecadação
    /// * Segmento N
    /// </summary>
    public class SegmentoN : ConteudoLinha
    {
        /// <summary>
        /// (9(03) – "N")
        /// NUMERO DO BANCO NA CAMARA DE COMPENSAÇÃO
        /// </summary>
        [ValorTexto(Indice = 1, PosicaoInicial = 1, PosicaoFinal = 4)]
        public string NumeroBanco { get; } = "033";

        /// <summary>
        /// (9(04) – NÚMERO DO LOTE DE SERVIÇO)
        /// NÚMERO DO LOTE DE SERVIÇO
        /// </summary>
        [ValorNumerico(Indice = 2, PosicaoInicial = 4, PosicaoFinal = 8, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int LoteServico { get; set; }

        /// <summary>
        /// (9(01) – NÚMERO SEQUÊNCIAL DO TIPO DE REGISTRO)
        /// NÚMERO SEQUÊNCIAL DO TIPO DE REGISTRO
        /// </summary>
        [ValorNumerico(Indice = 3, PosicaoInicial = 8, PosicaoFinal = 9)]
        public int TipoRegistro { get; } = 3;

        /// <summary>
        /// (9(05) – NÚMERO SEQUÊNCIAL DO REGISTRO NO LOTE)
        /// NÚMERO SEQUÊNCIAL DO REGISTRO NO LOTE
        /// </summary>
        [ValorNumerico(Indice = 4, PosicaoInicial = 9, PosicaoFinal = 14, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int SequencialRegistroLote { get; set; }

        /// <summary>
        /// (9(01) – CÓDIGO DO SEGMENTO REGISTRO DETALHE)
        /// CÓDIGO DO SEGMENTO REGISTRO DETALHE
        /// </summary>
        [ValorTexto(Indice = 5, PosicaoInicial = 14, PosicaoFinal = 15)]
        public string CodigoSegmento { get; } = "N";

        /// <summary>
        /// (9(01) – "0")
        /// TIPO DE MOVIMENTO
        /// </summary>
        [ValorTexto(Indice = 6, PosicaoInicial = 15, PosicaoFinal = 16)]
        public string TipoMovimento { get; } = "0";

        /// <summary>
        /// (9(02) – CÓDIGO DE MOVIMENTO REMESSA)
        /// CÓDIGO DE MOVIMENTO
        /// </summary>
        [ValorTexto(Indice = 7, PosicaoInicial = 16, PosicaoFinal = 18, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string CodigoMovimento { get; set; }

        /// <summary>
        /// (X(20) – Seu Número – FORMATO: “RD” + CPF/CNPJ + CÓDIGO DA RECEITA (4) + PERÍODO DE APURAÇÃO (8) + SEQUÊNCIA (2) - Criado pelo cliente e retornado no arquivo de retorno)
        /// SEU NÚMERO
        /// </summary>
        [ValorTexto(Indice = 8, PosicaoInicial = 18, PosicaoFinal = 38, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string SeuNumero { get; set; }

        /// <summary>
        /// (X(020) – Banco deve gerar um código – Sugerimos: Banco + Ano + sequencial (Nosso Número)
        /// NÚMERO DO DOCUMENTO ATRIBUÍDO PELO BANCO
        /// </summary>
        [ValorTexto(Indice = 9, PosicaoInicial = 38, PosicaoFinal = 58, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string NumeroDocumentoBanco { get; } = new string(' ', 20);

        /// <summary>
        /// (X(030) – Obrigatório órgão público federal – Nome do órgão público federal favorecido. – Nome do Beneficiário)
        /// NOME DA EMPRESA
        /// </summary>
        [ValorTexto(Indice = 10, PosicaoInicial = 58, PosicaoFinal = 88, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string NomeEmpresa { get; set; }

        /// <summary>
        /// (9(08) – Data no Formato DDMMAAAA – Data de Arrecadação / Pagamento)
        /// DATA DE PAGAMENTO
        /// </summary>
        [ValorTexto(Indice = 11, PosicaoInicial = 88, PosicaoFinal = 96, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string DataPagamento { get; set; }

        /// <summary>
        /// (9(13)v99 – Obrigatório órgão público federal – Valor a ser pago//Valor de Arrecadação)
        /// VALOR DE PAGAMENTO
        /// </summary>
        [ValorTexto(Indice = 12, PosicaoInicial = 96, PosicaoFinal = 111, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string ValorPagmaneto { get; set; }

        /// <summary>
        /// This segment ends at position 111 with Indice 12. N1, N2 and N3 declare only Indice 13
        /// onward, starting at 111, so they continue from where this layout stops. The first 111
        /// columns those segments describe as the same as N are not declared in those classes. The
        /// payment value spans 96 to 111, a width of 15, which matches the 9(13)v99 picture: 13
        /// integer digits and 2 implied decimals. For example, 1234,56 is written as
        /// "000000000123456" with no separator. The caller must supply the amount already in that
        /// form, because the property is a string. SeuNumero is 20 wide (18 to 38), so the "RD" +
        /// CPF/CNPJ + 4 + 8 + 2 composition has to fit in 20 characters.
        /// </summary>
        public SegmentoN() : base("", false, false) { }
    }

    /// <summary>
    /// * Segmento N1 - GPS
    /// </summary>
    public class SegmentoN1 : ConteudoLinha
    {
        // MESMOS CAMPOS DO SEGMENTO N

        /// <summary>
        /// Código para GPS da Referência Tributo
        /// </summary>
        [ValorTexto(Indice = 13, PosicaoInicial = 111, PosicaoFinal = 117, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string CodigoReceitaTributo { get; set; }

        /// <summary>
        /// Código da Tabela 27 - Tipo de Identificação do Contribuinte para GPS
        /// </summary>
        [ValorNumerico(Indice = 14, PosicaoInicial = 117, PosicaoFinal = 119, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int TipoIdentificacaoEmpresa { get; set; }

        /// <summary>
        /// Número de identificação da empresa (CNPJ).
        /// </summary>
        [ValorTexto(Indice = 15, PosicaoInicial = 119, PosicaoFinal = 133, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string IdentificacaoContribuinte { get; set; }

        /// <summary>
        /// Código de identificação do tributo de acordo com a Tabela 28
        /// </summary>
        [ValorTexto(Indice = 16, PosicaoInicial = 133, PosicaoFinal = 135, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string CodigoIdentificacaoTributo { get; set; }

        /// <summary>
        /// Formato: DDMMAAAA
        /// </summary>
        [ValorTexto(Indice = 17, PosicaoInicial = 135, PosicaoFinal = 141, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string DataEmissao { get; set; }

        /// <summary>
        /// Valor previsto de recolhimento de INSS; podendo ficar zerado.
        /// </summary>
        [ValorTexto(Indice = 18, PosicaoInicial = 141, PosicaoFinal = 156, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string ValorPrevistoPagamentoInss { get; set; }

        /// <summary>
        /// Valor correspondente a outras entidades.
        /// </summary>
        [ValorTexto(Indice = 19, PosicaoInicial = 156, PosicaoFinal = 171, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string ValorOutrasEntidades { get; set; }

        /// <summary>
        /// Valor correspondente a Atualização Monetário.
        /// </summary>
        [ValorTexto(Indice = 20, PosicaoInicial = 171, PosicaoFinal = 186, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string AtualizacaoMonetaria { get; set; }

        /// <summary>
        /// Reservado para uso exclusivo FEBRABAN
        /// </summary>
        [ValorTexto(Indice = 21, PosicaoInicial = 186, PosicaoFinal = 231, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string UsoExclusivoFebraban { get; set; }

        /// <summary>
        /// Códigos referentes aos erros apresentados no campo (“Seu Número”, “Período de Apuração,” “Identificação do Contribuinte” e “Código de Receita”)
        /// </summary>
        [ValorTexto(Indice = 22, PosicaoInicial = 231, PosicaoFinal = 241, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string CodigoOcorrenciasRetorno { get; set; }

        /// <summary>
        /// GPS detail starts at 111 and ends at 241, the same final position as the other segments.
        /// Each amount field here is 15 wide (141 to 156, 156 to 171, 171 to 186), the same width
        /// as the payment value in N, so the same 13+2 implied-decimal digit string fits.
        /// DataEmissao spans 135 to 141, only 6 columns, so a full DDMMAAAA value of 8 characters
        /// does not fit that range. The return occurrence codes always take the last 10 columns,
        /// 231 to 241.
        /// </summary>
        public SegmentoN1() : base("", false, false) { }
    }

    /// <summary>
    /// * Segmento N2 - GARE ICMS SP
    /// </summary>
    public class SegmentoN2 : ConteudoLinha
    {
        // MESMOS CAMPOS DO SEGMENTO N

        /// <summary>
        /// Código para GARE ICMS (0224-06)
        /// </summary>
        [ValorTexto(Indice = 13, PosicaoInicial = 111, PosicaoFinal = 117, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string CodigoReceitaTributo { get; set; }

        /// <summary>
        /// Código da Tabela 27 - Tipo de Identificação do Contribuinte para GARE ICMS
        /// </summary>
        [ValorNumerico(Indice = 14, PosicaoInicial = 117, PosicaoFinal = 119, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int TipoIdentificacaoEmpresa { get; set; }

        /// <summary>
        /// Número de identificação da empresa (CNPJ)
        /// </summary>
        [ValorTexto(Indice = 15, PosicaoInicial = 119, PosicaoFinal = 133, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string IdentificacaoContribuinte { get; set; }

        /// <summary>
        /// Código de identificação do tributo (antigo código da receita), conforme Tabela 28
        /// </summary>
        [ValorTexto(Indice = 16, PosicaoInicial = 133, PosicaoFinal = 135, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string CodigoIdentificacaoTributo { get; set; }

        /// <summary>
        /// Período como em 2º instruções. Formato MMAAAA
        /// </summary>
        [ValorTexto(Indice = 17, PosicaoInicial = 135, PosicaoFinal = 143, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string PeriodoApuracao { get; set; }

        /// <summary>
        /// Número da parcela ou etiqueta. Preencher conforme instruções da página 55
        /// </summary>
        [ValorTexto(Indice = 18, PosicaoInicial = 143, PosicaoFinal = 160, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string NumeroReferencia { get; set; }

        /// <summary>
        /// Valor principal devido ao ICMS
        /// </summary>
        [ValorTexto(Indice = 19, PosicaoInicial = 160, PosicaoFinal = 175, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string ValorPrincipal { get; set; }

        /// <summary>
        /// Valor referente a multa, quando devido
        /// </summary>
        [ValorTexto(Indice = 20, PosicaoInicial = 175, PosicaoFinal = 190, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string ValorMulta { get; set; }

        /// <summary>
        /// Valor referente a juros quando devido
        /// </summary>
        [ValorTexto(Indice = 21, PosicaoInicial = 190, PosicaoFinal = 205, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string ValorJuros { get; set; }

        /// <summary>
        /// Data no formato DDMMAAAA
        /// </summary>
        [ValorTexto(Indice = 22, PosicaoInicial = 205, PosicaoFinal = 213, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string DataVencimento { get; set; }

        /// <summary>
        /// Reservado para uso exclusivo FEBRABAN
        /// </summary>
        [ValorTexto(Indice = 23, PosicaoInicial = 213, PosicaoFinal = 231, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string UsoExclusivoFebraban { get; set; }

        /// <summary>
        /// Códigos referentes aos erros apresentados no campo (“Seu Número”, “Período de Apuração,” “Identificação do Contribuinte” e “Código de Receita”)
        /// </summary>
        [ValorTexto(Indice = 24, PosicaoInicial = 231, PosicaoFinal = 241, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string CodigoOcorrenciasRetorno { get; set; }

        /// <summary>
        /// GARE ICMS detail also continues from 111 to 241. PeriodoApuracao is 8 wide (135 to 143),
        /// and the MMAAAA text is padded to 8 with '0'. NumeroReferencia takes 17 columns (143 to
        /// 160). Principal, multa and juros are consecutive 15-wide amounts ending at 205.
        /// DataVencimento then fills 205 to 213, exactly 8 columns for DDMMAAAA.
        /// </summary>
        public SegmentoN2() : base("", false, false) { }
    }

    /// <summary>
    /// * Segmento N3 - DARF SIMPLES
    /// </summary>
    public class SegmentoN3 : ConteudoLinha
    {
        // MESMOS CAMPOS DO SEGMENTO N

        /// <summary>
        /// Código para DARF Simples (8109-00)
        /// </summary>
        [ValorTexto(Indice = 13, PosicaoInicial = 111, PosicaoFinal = 117, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string CodigoReceitaTributo { get; set; }

        /// <summary>
        /// Código da Tabela 27 - Tipo de Identificação do Contribuinte para DARF
        /// </summary>
        [ValorNumerico(Indice = 14, PosicaoInicial = 117, PosicaoFinal = 119, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int TipoIdentificacaoEmpresa { get; set; }

        /// <summary>
        /// Número de identificação da empresa (CNPJ)
        /// </summary>
        [ValorTexto(Indice = 15, PosicaoInicial = 119, PosicaoFinal = 133, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string NumeroCpfCnpjEmpresa { get; set; }

        /// <summary>
        /// Código de identificação do tributo (antigo código da receita), conforme Tabela 28
        /// </summary>
        [ValorTexto(Indice = 16, PosicaoInicial = 133, PosicaoFinal = 135, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string CodigoIdentificacaoDarfSimples { get; set; }

        /// <summary>
        /// Período como em 2º instruções. Formato MMAAAA
        /// </summary>
        [ValorTexto(Indice = 17, PosicaoInicial = 135, PosicaoFinal = 143, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string PeriodoApuracao { get; set; }

        /// <summary>
        /// Valor da Receita bruta acumulada
        /// </summary>
        [ValorTexto(Indice = 18, PosicaoInicial = 143, PosicaoFinal = 158, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string ValorReceitaBruta { get; set; }

        /// <summary>
        /// Percentual sobre a receita bruta acumulada
        /// </summary>
        [ValorTexto(Indice = 19, PosicaoInicial = 158, PosicaoFinal = 165, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string PercentualReceitaBrutaAcumulada { get; set; }

        /// <summary>
        /// Valor principal devido do Principal
        /// </summary>
        [ValorTexto(Indice = 20, PosicaoInicial = 165, PosicaoFinal = 180, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string ValorParcela { get; set; }

        /// <summary>
        /// Valor referente a multa, quando devido
        /// </summary>
        [ValorTexto(Indice = 21, PosicaoInicial = 180, PosicaoFinal = 195, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string ValorMulta { get; set; }

        /// <summary>
        /// Valor Referente a juros quando devido.
        /// </summary>
        [ValorTexto(Indice = 22, PosicaoInicial = 195, PosicaoFinal = 210, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string ValorJuros { get; set; }

        /// <summary>
        /// Reservado para uso exclusivo FEBRABAN
        /// </summary>
        [ValorTexto(Indice = 23, PosicaoInicial = 210, PosicaoFinal = 231, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string UsoExclusivoFebraban { get; set; }

        /// <summary>
        /// Códigos referentes aos erros apresentados no campo (“Seu Número”, “Período de Apuração,” “Identificação do Contribuinte” e “Código de Receita”)
        /// </summary>
        [ValorTexto(Indice = 24, PosicaoInicial = 231, PosicaoFinal = 241, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string CodigoOcorrenciasRetorno { get; set; }

        /// <summary>
        /// DARF Simples detail also continues from 111 to 241. The percentage field is 7 wide (158
        /// to 165) and sits between two 15-wide amounts. Its digit string must be built by the
        /// caller to fill 7 columns. The reserved block here runs 210 to 231, 21 columns, before
        /// the common 10-column return area.
        /// </summary>
        public SegmentoN3() : base("", false, false) { }
    }

    /// <summary>
    /// * Segmento O
    /// </summary>
    public class SegmentoO : ConteudoLinha
    {
        /// <summary>
        /// Nº do Banco na Câmara de Compensação
        /// Conteúdo: 033
        /// </summary>
        [ValorNumerico(Indice = 1, PosicaoInicial = 1, PosicaoFinal = 4, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int NumeroBanco { get; } = 33;

        /// <summary>
        /// Nº Lote de Serviço
        /// </summary>
        [ValorNumerico(Indice = 2, PosicaoInicial = 4, PosicaoFinal = 8, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int NumeroLote { get; set; }
        
        /// <summary>
        /// Nº Sequencial do Tipo de Registro
        /// Preencher o campo para registro de forma sucessiva.
        /// </summary>
        [ValorNumerico(Indice = 3, PosicaoInicial = 8, PosicaoFinal = 9, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int RegistroLote { get; } = 3;
        
        /// <summary>
        /// Nº Sequencial do Registro no Lote
        /// </summary>
        [ValorNumerico(Indice = 4, PosicaoInicial = 9, PosicaoFinal = 14, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int NumeroSequencial { get; set; }
        
        /// <summary>
        /// Código Segmento Registro Detalhe
        /// </summary>
        [ValorTexto(Indice = 5, PosicaoInicial = 14, PosicaoFinal = 15, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string Segmento { get; } = "O";

        /// <summary>
        /// Tipo de Movimento
        /// 0 = Inclusão
        /// 5 = Consulta 
        /// 7 = Cancelamento    
        /// </summary>
        [ValorNumerico(Indice = 6, PosicaoInicial = 15, PosicaoFinal = 16, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int TipoMovimento { get; set; }
        
        /// <summary>
        /// Código da Instrução para Movimento
        /// Preencher somente quando o Tipo de movimento = 7 (Cancelamento)
        /// 00 - Cancelar
        /// </summary>
        [ValorNumerico(Indice = 7, PosicaoInicial = 16, PosicaoFinal = 18, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int CodigoInstrucaoMovimento { get; set; }
        
        /// <summary>
        /// Código de Barras
        /// </summary>
        [ValorTexto(Indice = 8, PosicaoInicial = 18, PosicaoFinal = 62, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string CodigoBarras { get; set; }
        
        /// <summary>
        /// Nome da Concessionária
        /// </summary>
        [ValorTexto(Indice = 9, PosicaoInicial = 62, PosicaoFinal = 92, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string NomeConcessionaria { get; set; }
        
        /// <summary>
        /// Data de Vencimento
        /// </summary>
        [ValorTexto(Indice = 10, PosicaoInicial = 92, PosicaoFinal = 100, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string DataVencimento { get; set; }
        
        /// <summary>
        /// Data de pagamento
        /// </summary>
        [ValorTexto(Indice = 11, PosicaoInicial = 100, PosicaoFinal = 108, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string DataPagamento { get; set; }
        
        /// <summary>
        /// Valor de Pagamento
        /// </summary>
        [ValorTexto(Indice = 11, PosicaoInicial = 108, PosicaoFinal = 123, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string ValorPagamento { get; set; }
        
        /// <summary>
        /// SeuNumero spans 123 to 143, 20 columns, the same width as SeuNumero in segment N.
        /// </summary>
        [ValorTexto(Indice = 12, PosicaoInicial = 123, PosicaoFinal = 143, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string SeuNumero { get; set; }
        
        /// <summary>
        /// NossoNumero spans 143 to 163, 20 columns, and is space-padded rather than zero-padded.
        /// </summary>
        [ValorTexto(Indice = 13, PosicaoInicial = 143, PosicaoFinal = 163, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string NossoNumero { get; set; }
        
        /// <summary>
        /// Uso Exclusivo FEBRABAN
        /// </summary>
        [ValorTexto(Indice = 14, PosicaoInicial = 163, PosicaoFinal = 231, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string UsoExclusivoFebraan { get; } = new string(' ', 1);
        
        /// <summary>
        /// Códigos Ocorrências para retorno
        /// </summary>
        [ValorTexto(Indice = 15, PosicaoInicial = 231, PosicaoFinal = 241, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string Ocorrencias { get; } = new string(' ', 1);

        /// <summary>
        /// This segment declares its own full line, from the bank number at 1 to the occurrence
        /// codes ending at 241. The barcode field is 44 wide (18 to 62), and CodigoBarras must hold
        /// the barcode digits only, since a longer value has no room. The reserved FEBRABAN area
        /// and the occurrence area are fixed single-space strings, so the generator's padding has
        /// to fill the rest of 163 to 231 and 231 to 241 with spaces. TipoMovimento is one digit
        /// (15 to 16) and CodigoInstrucaoMovimento two digits (16 to 18). With the default of 0,
        /// the instruction is written as "00".
        /// </summary>
        public SegmentoO() : base("", false, false) { }
    }
}
