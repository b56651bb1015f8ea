/*
 * Maps one row of the TBL_ENTIDADES table to an object for LINQ to SQL. The Table attribute names
 * the table, and each property's Column attribute names the column it is read from and written to.
 * The class holds data only, with no methods or checks, so what a caller assigns is exactly what
 * the DataContext sends on SubmitChanges, and what the row holds is exactly what a query returns.
 * The columns fall into parallel groups: the main address, the _COBRANCA, _ENTREGA and _TRABALHO
 * address sets, the _CONJUGE block, and the X_ flags. Each group is mapped on its own. Nullable
 * value types mark columns that may hold NULL; the non-nullable ones start at 0, false or
 * DateTime.MinValue on a new object and cannot be loaded from a NULL column.
 */
using System;
using System.Data.Linq.Mapping;
using Mivorio.Empresarial.Dominio.Atributos;

namespace Mivorio.Empresarial.Dominio.Entidades
{
    /// <summary>
    /// LINQ to SQL uses this table name in the SELECT, INSERT, UPDATE and DELETE statements it
    /// generates for this type. No member declares IsVersion or a non-default UpdateCheck, so on
    /// update or delete the DataContext puts the original value of every mapped column in the WHERE
    /// clause. It raises ChangeConflictException when the row was changed elsewhere after loading.
    /// The properties raise no change notifications, so the DataContext keeps a copy of each
    /// tracked object's original values to find what changed.
    /// </summary>
    [Table(Name = "TBL_ENTIDADES")]
    public class Entidade
    {
        /// <summary>
        /// cdEntidade is the only IsPrimaryKey member, so LINQ to SQL uses it alone to identify a
        /// row: to match loaded rows with cached objects and to target UPDATE and DELETE.
        /// IsDbGenerated is not set, so the value held at insert time is sent as is. A new Entidade
        /// left unassigned inserts key 0, and two such inserts send the same key. The SearchColumn
        /// and Filter attributes carry the label "Código" and width 10.
        /// </summary>
        [Column(Name="CD_ENTIDADE", IsPrimaryKey = true)]
        [SearchColumn(Name = "Código", Width = 10)]
        [Filter(Name = "Código")]
        public int cdEntidade
        {
            get;
            set;
        }

        /// <summary>
        /// cdCidade, cdFilial, cdUsuario, cdUsuarioat and cdTributacao are plain ints, unlike most
        /// CD_ members. A new object sends 0 for each unless assigned, and loading a row where one
        /// of these columns is NULL throws.
        /// </summary>
        [Column(Name = "CD_CIDADE")]
        public int cdCidade
        {
            get;
            set;
        }

        [Column(Name = "CD_FILIAL")]
        public int cdFilial
        {
            get;
            set;
        }

        /// <summary>
        /// Nullable CD_ members such as cdRegiao let a row leave the reference empty. Null is
        /// written as NULL and read back as null, while 0 is written as the number 0. For example,
        /// cdRegiao = null inserts NULL, but cdRegiao = 0 inserts 0.
        /// </summary>
        [Column(Name = "CD_REGIAO")]
        public int? cdRegiao
        {
            get;
            set;
        }

        [Column(Name = "CD_ORIGEM")]
        public int? cdOrigem
        {
            get;
            set;
        }

        /// <summary>
        /// cdImportacao is the only CD_ member mapped as string, so its value is stored and
        /// compared as text, not as a number; null writes NULL.
        /// </summary>
        [Column(Name = "CD_IMPORTACAO")]
        public string cdImportacao
        {
            get;
            set;
        }

        /// <summary>
        /// cdVendedor and the other reference codes hold only the key number. No Association
        /// attribute is declared, so LINQ to SQL does not load any related row through these
        /// properties.
        /// </summary>
        [Column(Name = "CD_VENDEDOR")]
        public int? cdVendedor
        {
            get;
            set;
        }
        [Column(Name = "CD_TRANSPORTADOR")]
        public int? cdTransportador
        {
            get;
            set;
        }
        [Column(Name = "CD_ATIVIDADE_FEDERAL")]
        public int? cdAtividadeFederal
        {
            get;
            set;
        }
        [Column(Name = "CD_CARTEIRA")]
        public int? cdCarteira
        {
            get;
            set;
        }
        [Column(Name = "CD_FORMA_PAGAMENTO")]
        public int? cdFormaPagamento
        {
            get;
            set;
        }
        [Column(Name = "CD_TABELA_PRECO")]
        public int? cdTabelaPreco
        {
            get;
            set;
        }
        [Column(Name = "CD_FRETE")]
        public int? cdFrete
        {
            get;
            set;
        }

        /// <summary>
        /// cdUsuario and cdUsuarioat are separate columns, and nothing in this class sets either.
        /// The code that saves an entity must assign both, or each goes out as 0.
        /// </summary>
        [Column(Name = "CD_USUARIO")]
        public int cdUsuario
        {
            get;
            set;
        }
        [Column(Name = "CD_USUARIOAT")]
        public int cdUsuarioat
        {
            get;
            set;
        }

        /// <summary>
        /// dsEntidade is the second of the two members that carry SearchColumn and Filter, with
        /// label "Descrição" and width 90; together with cdEntidade's 10 the declared widths add up
        /// to 100. No length is limited here, so a string too long for the column fails only when
        /// the database receives it.
        /// </summary>
        [Column(Name = "DS_ENTIDADE")]
        [SearchColumn(Name = "Descrição", Width = 90)]
        [Filter(Name = "Descrição")]
        public string dsEntidade
        {
            get;
            set;
        }
        [Column(Name = "DS_FANTASIA")]
        public string dsFantasia
        {
            get;
            set;
        }
        [Column(Name = "DS_ENDERECO")]
        public string dsEndereco
        {
            get;
            set;
        }
        [Column(Name = "DS_BAIRRO")]
        public string dsBairro
        {
            get;
            set;
        }
        [Column(Name = "DS_LETRA")]
        public string dsLetra
        {
            get;
            set;
        }
        /// <summary>
        /// String NR_ members such as nrCep keep their text exactly as assigned, including leading
        /// zeros or punctuation, because no conversion happens here. The NR_NUMERO members are int?
        /// instead, so only whole numbers or null fit in them.
        /// </summary>
        [Column(Name = "NR_CEP")]
        public string nrCep
        {
            get;
            set;
        }
        [Column(Name = "NR_CAIXAPOSTAL")]
        public string nrCaixapostal
        {
            get;
            set;
        }
        [Column(Name = "NR_NUMERO")]
        public int? nrNumero
        {
            get;
            set;
        }
        [Column(Name = "DS_COMPLEMENTO")]
        public string dsComplemento
        {
            get;
            set;
        }
        [Column(Name = "DS_HOME_PAGE")]
        public string dsHomePage
        {
            get;
            set;
        }
        [Column(Name = "DS_EMAIL")]
        public string dsEmail
        {
            get;
            set;
        }
        [Column(Name = "DS_OBS")]
        public string dsObs
        {
            get;
            set;
        }
        /// <summary>
        /// dsSexo is free text; this class enforces no list of allowed values.
        /// </summary>
        [Column(Name = "DS_SEXO")]
        public string dsSexo
        {
            get;
            set;
        }
        /// <summary>
        /// dtAniversario is nullable and may be absent, but dtCadastro and dtAtualizacao are plain
        /// DateTime. On a new Entidade both hold DateTime.MinValue (0001-01-01 00:00:00) until
        /// assigned, and that is the value an insert sends.
        /// </summary>
        [Column(Name = "DT_ANIVERSARIO")]
        public DateTime? dtAniversario
        {
            get;
            set;
        }
        [Column(Name = "DT_CADASTRO")]
        public DateTime dtCadastro
        {
            get;
            set;
        }
        /// <summary>
        /// Nothing in this class refreshes dtAtualizacao when other properties change; it keeps
        /// whatever the caller last set.
        /// </summary>
        [Column(Name = "DT_ATUALIZACAO")]
        public DateTime dtAtualizacao
        {
            get;
            set;
        }
        [Column(Name = "DS_PAI")]
        public string dsPai
        {
            get;
            set;
        }
        [Column(Name = "DS_MAE")]
        public string dsMae
        {
            get;
            set;
        }
        [Column(Name = "DS_CONJUGUE")]
        public string dsConjugue
        {
            get;
            set;
        }
        [Column(Name = "DS_EMPRESAANT")]
        public string dsEmpresaant
        {
            get;
            set;
        }
        [Column(Name = "DS_ESCOLARIDADE")]
        public string dsEscolaridade
        {
            get;
            set;
        }
        [Column(Name = "DS_NATURALIDADE")]
        public string dsNaturalidade
        {
            get;
            set;
        }
        [Column(Name = "DS_COMENTARIOS")]
        public string dsComentarios
        {
            get;
            set;
        }
        [Column(Name = "DS_PROFISSAO")]
        public string dsProfissao
        {
            get;
            set;
        }
        /// <summary>
        /// nrDdd and nrTelefone are separate columns, and the same split repeats for fax, cell,
        /// work, residential and the spouse's company phone. Code that shows a full number has to
        /// join each pair itself.
        /// </summary>
        [Column(Name = "NR_DDD")]
        public string nrDdd
        {
            get;
            set;
        }
        [Column(Name = "NR_TELEFONE")]
        public string nrTelefone
        {
            get;
            set;
        }
        [Column(Name = "NR_FAX")]
        public string nrFax
        {
            get;
            set;
        }
        [Column(Name = "NR_CELULAR")]
        public string nrCelular
        {
            get;
            set;
        }
        /// <summary>
        /// nrCpfcnpj and nrCpfcnpjSemFormato are independent columns. Assigning one does not change
        /// the other.
        /// </summary>
        [Column(Name = "NR_CPFCNPJ")]
        public string nrCpfcnpj
        {
            get;
            set;
        }
        [Column(Name = "NR_IE")]
        public string nrIe
        {
            get;
            set;
        }
        [Column(Name = "NR_IE_SUBSTITUTO")]
        public string nrIeSubstituto
        {
            get;
            set;
        }
        [Column(Name = "NR_IE_SUFRAMA")]
        public string nrIeSuframa
        {
            get;
            set;
        }
        [Column(Name = "NR_RG")]
        public string nrRg
        {
            get;
            set;
        }
        [Column(Name = "NR_INSCMUNICIPAL")]
        public string nrInscmunicipal
        {
            get;
            set;
        }
        [Column(Name = "NR_PIS")]
        public string nrPis
        {
            get;
            set;
        }
        /// <summary>
        /// PR_ members are non-nullable decimals, so a new object holds 0m in each. No range or
        /// scale is applied here, and the stored value is exactly what was assigned.
        /// </summary>
        [Column(Name = "PR_COMISSAO")]
        public decimal prComissao
        {
            get;
            set;
        }
        [Column(Name = "PR_COMISSAO_SERV")]
        public decimal prComissaoServ
        {
            get;
            set;
        }
        /// <summary>
        /// The X_ flags from here on are mostly non-nullable bool, so a new object has each of them
        /// false until set. A NULL in any of these columns makes loading throw.
        /// </summary>
        [Column(Name = "X_LEMBRAOBS")]
        public bool xLembraobs
        {
            get;
            set;
        }

        [Column(Name = "X_EXIGE_OC")]
        public bool xExigeOc
        {
            get;
            set;
        }
        [Column(Name = "X_CLIENTE")]
        public bool xCliente
        {
            get;
            set;
        }
        [Column(Name = "X_FORNECEDOR")]
        public bool xFornecedor
        {
            get;
            set;
        }
        [Column(Name = "X_TRANSPORTADOR")]
        public bool xTransportador
        {
            get;
            set;
        }
        [Column(Name = "X_VENDEDOR")]
        public bool xVendedor
        {
            get;
            set;
        }
        [Column(Name = "X_FUNCIONARIO")]
        public bool xFuncionario
        {
            get;
            set;
        }
        /// <summary>
        /// Because bool starts as false, an entity created and inserted without setting xAtivo is
        /// stored with this flag false.
        /// </summary>
        [Column(Name = "X_ATIVO")]
        public bool xAtivo
        {
            get;
            set;
        }
        [Column(Name = "X_PRODUTOR_RURAL")]
        public bool xProdutorRural
        {
            get;
            set;
        }
        /// <summary>
        /// igFoto holds the column's raw bytes. Null writes NULL and an empty array writes a
        /// zero-length value, so the two give different rows.
        /// </summary>
        [Column(Name = "IG_FOTO")]
        public byte[] igFoto
        {
            get;
            set;
        }
        [Column(Name = "DS_RNTRC")]
        public string dsRntrc
        {
            get;
            set;
        }
        /// <summary>
        /// The _COBRANCA members repeat the main address set (city, street, district, letter,
        /// postal code, box, number, complement) with the same types. Nothing here falls back to
        /// the main address when they are null.
        /// </summary>
        [Column(Name = "CD_CIDADE_COBRANCA")]
        public int? cdCidadeCobranca
        {
            get;
            set;
        }

        [Column(Name = "DS_ENDERECO_COBRANCA")]
        public string dsEnderecoCobranca
        {
            get;
            set;
        }

        [Column(Name = "DS_BAIRRO_COBRANCA")]
        public string dsBairroCobranca
        {
            get;
            set;
        }

        [Column(Name = "DS_LETRA_COBRANCA")]
        public string dsLetraCobranca
        {
            get;
            set;
        }

        [Column(Name = "NR_CEP_COBRANCA")]
        public string nrCepCobranca
        {
            get;
            set;
        }

        [Column(Name = "NR_CAIXAPOSTAL_COBRANCA")]
        public string nrCaixapostalCobranca
        {
            get;
            set;
        }

        [Column(Name = "NR_NUMERO_COBRANCA")]
        public int? nrNumeroCobranca
        {
            get;
            set;
        }

        [Column(Name = "DS_COMPLEMENTO_COBRANCA")]
        public string dsComplementoCobranca
        {
            get;
            set;
        }
        /// <summary>
        /// nrMelhorDia is a plain int, so it is 0 until assigned. No range such as 1 to 31 is
        /// checked in this class.
        /// </summary>
        [Column(Name = "NR_MELHOR_DIA")]
        public int nrMelhorDia
        {
            get;
            set;
        }
        [Column(Name = "NR_MATRICULA")]
        public int? nrMatricula
        {
            get;
            set;
        }
        [Column(Name = "NR_CREA")]
        public string nrCrea
        {
            get;
            set;
        }
        [Column(Name = "DS_CONTATO")]
        public string dsContato
        {
            get;
            set;
        }
        [Column(Name = "NR_CRC_CONTADOR")]
        public string nrCrcContador
        {
            get;
            set;
        }
        /// <summary>
        /// xFaturamentoBloqueado is only stored here. No member of this class reads it, so the flag
        /// has effect only where other code consults it.
        /// </summary>
        [Column(Name = "X_FATURAMENTO_BLOQUEADO")]
        public bool xFaturamentoBloqueado
        {
            get;
            set;
        }
        [Column(Name = "CD_TIPO")]
        public int? cdTipo
        {
            get;
            set;
        }

        [Column(Name = "CD_CLASSIFICACAO")]
        public int? cdClassificacao
        {
            get;
            set;
        }

        [Column(Name = "CD_GRUPO")]
        public int? cdGrupo
        {
            get;
            set;
        }

        /// <summary>
        /// cdVendedorSupervisor is nullable but prComissaoSupervisor is not. A row can have no
        /// supervisor and still carry a commission value, which defaults to 0m.
        /// </summary>
        [Column(Name = "CD_VENDEDOR_SUPERVISOR")]
        public int? cdVendedorSupervisor
        {
            get;
            set;
        }

        [Column(Name = "PR_COMISSAO_SUPERVISOR")]
        public decimal prComissaoSupervisor
        {
            get;
            set;
        }
        [Column(Name = "CD_MOEDA")]
        public int? cdMoeda
        {
            get;
            set;
        }
        /// <summary>
        /// The _ENTREGA members repeat the address set a third time with the same nullability: city
        /// and number are nullable, and the rest are strings.
        /// </summary>
        [Column(Name = "CD_CIDADE_ENTREGA")]
        public int? cdCidadeEntrega
        {
            get;
            set;
        }
        [Column(Name = "DS_ENDERECO_ENTREGA")]
        public string dsEnderecoEntrega
        {
            get;
            set;
        }
        [Column(Name = "DS_BAIRRO_ENTREGA")]
        public string dsBairroEntrega
        {
            get;
            set;
        }
        [Column(Name = "DS_LETRA_ENTREGA")]
        public string dsLetraEntrega
        {
            get;
            set;
        }
        [Column(Name = "NR_CEP_ENTREGA")]
        public string nrCepEntrega
        {
            get;
            set;
        }
        [Column(Name = "NR_CAIXAPOSTAL_ENTREGA")]
        public string nrCaixapostalEntrega
        {
            get;
            set;
        }
        [Column(Name = "NR_NUMERO_ENTREGA")]
        public int? nrNumeroEntrega
        {
            get;
            set;
        }
        [Column(Name = "DS_COMPLEMENTO_ENTREGA")]
        public string dsComplementoEntrega
        {
            get;
            set;
        }
        [Column(Name = "DS_OBS_NF")]
        public string dsObsNf
        {
            get;
            set;
        }
        /// <summary>
        /// dsComentario maps DS_COMENTARIO and is separate from dsComentarios and dsObs. Each
        /// property round-trips only its own column.
        /// </summary>
        [Column(Name = "DS_COMENTARIO")]
        public string dsComentario
        {
            get;
            set;
        }
        [Column(Name = "DS_EMAIL_ORD_COMPRA")]
        public string dsEmailOrdCompra
        {
            get;
            set;
        }
        [Column(Name = "X_ENVIAR_BOLETO_PDF")]
        public bool xEnviarBoletoPdf
        {
            get;
            set;
        }
        [Column(Name = "X_ENVIAR_DANFE_PDF")]
        public bool xEnviarDanfePdf
        {
            get;
            set;
        }
        /// <summary>
        /// xExigeOrdemCompra maps X_EXIGE_ORDEM_COMPRA and is independent of xExigeOc, which maps
        /// X_EXIGE_OC. Setting one leaves the other unchanged.
        /// </summary>
        [Column(Name = "X_EXIGE_ORDEM_COMPRA")]
        public bool xExigeOrdemCompra
        {
            get;
            set;
        }
        [Column(Name = "X_ISENTO_PIS_COFINS")]
        public bool xIsentoPisCofins
        {
            get;
            set;
        }
        [Column(Name = "X_ISENTO_ICMS")]
        public bool xIsentoIcms
        {
            get;
            set;
        }
        [Column(Name = "X_DESCONTA_RETENCAO_TOTAL_NF")]
        public bool xDescontaRetencaoTotalNf
        {
            get;
            set;
        }
        [Column(Name = "NR_IE_PRODUTOR_RURAL")]
        public string nrIeProdutorRural
        {
            get;
            set;
        }
        /// <summary>
        /// The last purchase and last sale dates are nullable but their VL_ amounts are not. An
        /// entity with no purchase therefore has dtUltimaCompra null and vlUltimaCompra 0m.
        /// </summary>
        [Column(Name = "DT_ULTIMA_COMPRA")]
        public DateTime? dtUltimaCompra
        {
            get;
            set;
        }
        [Column(Name = "VL_ULTIMA_COMPRA")]
        public decimal vlUltimaCompra
        {
            get;
            set;
        }
        [Column(Name = "DT_ULTIMA_VENDA")]
        public DateTime? dtUltimaVenda
        {
            get;
            set;
        }
        [Column(Name = "VL_ULTIMA_VENDA")]
        public decimal vlUltimaVenda
        {
            get;
            set;
        }
        /// <summary>
        /// dsOrgaoExpedidorRg and dsRgOrgaoEmissor form one pair of distinct columns, and
        /// dtRgEmissao and dtEmissaoRg form another. Each property reads and writes only its own
        /// column, and nothing here copies one into the other.
        /// </summary>
        [Column(Name = "DS_ORGAO_EXPEDIDOR_RG")]
        public string dsOrgaoExpedidorRg
        {
            get;
            set;
        }
        [Column(Name = "DS_UF_RG")]
        public string dsUfRg
        {
            get;
            set;
        }
        [Column(Name = "NR_DDD_FAX")]
        public string nrDddFax
        {
            get;
            set;
        }
        [Column(Name = "NR_DDD_CELULAR")]
        public string nrDddCelular
        {
            get;
            set;
        }
        /// <summary>
        /// cdTributacao is a plain int, so it is 0 on a new object, and a NULL in the column throws
        /// on load.
        /// </summary>
        [Column(Name = "CD_TRIBUTACAO")]
        public int cdTributacao
        {
            get;
            set;
        }

        /// <summary>
        /// The boleto settings mix percentages (PR_) and an amount (VL_). All four are non-nullable
        /// decimals that default to 0m, and nrDiasDescontoBoleto is a plain int that defaults to 0.
        /// </summary>
        [Column(Name = "PR_MULTA_BOLETO")]
        public decimal prMultaBoleto
        {
            get;
            set;
        }
        [Column(Name = "PR_JUROS_BOLETO")]
        public decimal prJurosBoleto
        {
            get;
            set;
        }
        [Column(Name = "PR_DESC_BOLETO")]
        public decimal prDescBoleto
        {
            get;
            set;
        }
        [Column(Name = "VL_ACREC_BOLETO")]
        public decimal vlAcrecBoleto
        {
            get;
            set;
        }
        [Column(Name = "X_ALTEROU_DADO_BANCO")]
        public bool xAlterouDadoBanco
        {
            get;
            set;
        }
        [Column(Name = "DS_TEMPO_TRABALHO")]
        public string dsTempoTrabalho
        {
            get;
            set;
        }
        [Column(Name = "DS_ENDERECO_TRABALHO")]
        public string dsEnderecoTrabalho
        {
            get;
            set;
        }
        [Column(Name = "CD_CIDADE_TRABALHO")]
        public int? cdCidadeTrabalho
        {
            get;
            set;
        }

        [Column(Name = "NR_DDD_TRABALHO")]
        public string nrDddTrabalho
        {
            get;
            set;
        }

        [Column(Name = "NR_TELEFONE_TRABALHO")]
        public string nrTelefoneTrabalho
        {
            get;
            set;
        }
        /// <summary>
        /// vlSalario and vlRendaFamiliar are non-nullable, while the spouse's salary, other income,
        /// rent and financing payment are decimal?. Only the latter can record a missing value as
        /// NULL; the former read back 0m when never set.
        /// </summary>
        [Column(Name = "VL_SALARIO")]
        public decimal vlSalario
        {
            get;
            set;
        }
        [Column(Name = "VL_RENDA_FAMILIAR")]
        public decimal vlRendaFamiliar{ get; set; }
       /// <summary>
       /// Every date and amount in the _CONJUGE block is nullable, so a row without spouse data can
       /// leave them all NULL.
       /// </summary>
       [Column(Name = "DT_NASCIMENTO_CONJUGE")]
        public DateTime? dtNascimentoConjuge
        {
            get;
            set;
        }
        [Column(Name = "DS_PROFISSAO_CONJUGE")]
        public string dsProfissaoConjuge
        {
            get;
            set;
        }
        [Column(Name = "DS_EMPRESA_CONJUGE")]
        public string dsEmpresaConjuge
        {
            get;
            set;
        }
        [Column(Name = "DS_ENDERECO_TRABALHO_CONJUGE")]
        public string dsEnderecoTrabalhoConjuge
        {
            get;
            set;
        }
        [Column(Name = "DS_COMPLEMENTO_TRABALHO_CONJUGE")]
        public string dsComplementoTrabalhoConjuge
        {
            get;
            set;
        }
        [Column(Name = "DS_BAIRRO_TRABALHO_CONJUGE")]
        public string dsBairroTrabalhoConjuge
        {
            get;
            set;
        }
        [Column(Name = "CD_CIDADE_TRABALHO_CONJUGE")]
        public int? cdCidadeTrabalhoConjuge
        {
            get;
            set;
        }
        [Column(Name = "NR_CEP_TRABALHO_CONJUGE")]
        public string nrCepTrabalhoConjuge
        {
            get;
            set;
        }
        [Column(Name = "DT_ADMISSAO_CONJUGE")]
        public DateTime? dtAdmissaoConjuge
        {
            get;
            set;
        }
        [Column(Name = "NR_DDD_EMPRESA_CONJUGE")]
        public string nrDddEmpresaConjuge
        {
            get;
            set;
        }
        [Column(Name = "NR_TELEFONE_EMPRESA_CONJUGE")]
        public string nrTelefoneEmpresaConjuge
        {
            get;
            set;
        }
        [Column(Name = "DS_EMAIL_CONJUGE")]
        public string dsEmailConjuge
        {
            get;
            set;
        }
        [Column(Name = "VL_SALARIO_CONJUGE")]
        public decimal? vlSalarioConjuge
        {
            get;
            set;
        }
        [Column(Name = "NR_RG_CONJUGE")]
        public string nrRgConjuge
        {
            get;
            set;
        }
        [Column(Name = "NR_CPF_CONJUGE")]
        public string nrCpfConjuge
        {
            get;
            set;
        }
        [Column(Name = "VL_OUTRAS_RENDAS")]
        public decimal? vlOutrasRendas
        {
            get;
            set;
        }
        [Column(Name = "DS_EMPREGO_ANTERIOR")]
        public string dsEmpregoAnterior
        {
            get;
            set;
        }
        [Column(Name = "DS_TEMPO_RESIDENCIA")]
        public string dsTempoResidencia
        {
            get;
            set;
        }
        [Column(Name = "DS_TIPO_RESIDENCIA")]
        public string dsTipoResidencia
        {
            get;
            set;
        }
        [Column(Name = "VL_ALUGUEL")]
        public decimal? vlAluguel
        {
            get;
            set;
        }
        [Column(Name = "VL_PARCELA_FINANCIAMENTO_RESIDENCIA")]
        public decimal? vlParcelaFinanciamentoResidencia
        {
            get;
            set;
        }
        [Column(Name = "NR_DDD_RESIDENCIAL")]
        public string nrDddResidencial
        {
            get;
            set;
        }
        [Column(Name = "NR_TELEFONE_RESIDENCIAL")]
        public string nrTelefoneResidencial
        {
            get;
            set;
        }
        [Column(Name = "DS_CONTATO_FONE")]
        public string dsContatoFone
        {
            get;
            set;
        }
        [Column(Name = "X_ENVIAR_SPC")]
        public bool xEnviarSpc
        {
            get;
            set;
        }
        [Column(Name = "DT_RG_EMISSAO")]
        public DateTime? dtRgEmissao
        {
            get;
            set;
        }

        /// <summary>
        /// dsEstadoCivil is free text, and this class does not tie it to the _CONJUGE members.
        /// Those can be filled whatever this value is.
        /// </summary>
        [Column(Name = "DS_ESTADO_CIVIL")]
        public string dsEstadoCivil
        {
            get;
            set;
        }
        /// <summary>
        /// This compact auto-property maps exactly like the expanded ones.
        /// </summary>
        [Column(Name = "DT_ADMISSAO")]
        public DateTime? dtAdmissao { get; set; }
        [Column(Name = "DS_COMPLEMENTO_ENDERECO_TRABALHO")]
        public string dsComplementoEnderecoTrabalho
        {
            get;
            set;
        }
        [Column(Name = "DS_BAIRRO_TRABALHO")]
        public string dsBairroTrabalho
        {
            get;
            set;
        }
        [Column(Name = "NR_CEP_TRABALHO")]
        public string nrCepTrabalho
        {
            get;
            set;
        }
        [Column(Name = "DS_RG_ORGAO_EMISSOR")]
        public string dsRgOrgaoEmissor
        {
            get;
            set;
        }
        [Column(Name = "DT_EMISSAO_RG")]
        public DateTime? dtEmissaoRg
        {
            get;
            set;
        }
        /// <summary>
        /// nrDiasProtesto is a plain int that defaults to 0, so a NULL column cannot be loaded into
        /// it.
        /// </summary>
        [Column(Name = "NR_DIAS_PROTESTO")]
        public int nrDiasProtesto
        {
            get;
            set;
        }
        [Column(Name = "NR_INSCRICAO_JUNTA_COMERCIAL")]
        public string nrInscricaoJuntaComercial
        {
            get;
            set;
        }
        [Column(Name = "DT_REGISTRO_JUNTA_COMERCIAL")]
        public DateTime? dtRegistroJuntaComercial
        {
            get;
            set;
        }
        [Column(Name = "X_PRECO_VENDA_CUSTO_MEDIO")]
        public bool xPrecoVendaCustoMedio
        {
            get;
            set;
        }
        [Column(Name = "X_FATURAMENTO_AGRUPADO")]
        public bool xFaturamentoAgrupado
        {
            get;
            set;
        }
        [Column(Name = "NR_CNH")]
        public string nrCnh
        {
            get;
            set;
        }
        [Column(Name = "NR_REGISTRO")]
        public string nrRegistro
        {
            get;
            set;
        }
        [Column(Name = "DT_VENCIMENTO")]
        public DateTime? dtVencimento
        {
            get;
            set;
        }
        [Column(Name = "DS_CATEGORIA_CNH")]
        public string dsCategoriaCnh
        {
            get;
            set;
        }
        /// <summary>
        /// These bool?/int? pairs allow three states for each flag: true, false or null (NULL in
        /// the column). Nothing ties a count to its flag, so a flag can be true while its count is
        /// null.
        /// </summary>
        [Column(Name = "X_VITIMA_ROUBO")]
        public bool? xVitimaRoubo
        {
            get;
            set;
        }
        [Column(Name = "NR_VEZES_ROUBO")]
        public int? nrVezesRoubo
        {
            get;
            set;
        }
        [Column(Name = "X_ENVOLVIDO_ACIDENTE")]
        public bool? xEnvolvidoAcidente
        {
            get;
            set;
        }
        [Column(Name = "NR_VEZES_ENVOLVIDO_ACIDENTE")]
        public int? nrVezesEnvolvidoAcidente
        {
            get;
            set;
        }
        [Column(Name = "X_TRANSPORTOU")]
        public bool? xTransportou
        {
            get;
            set;
        }
        [Column(Name = "NR_VEZES_TRANSPORTOU")]
        public int? nrVezesTransportou
        {
            get;
            set;
        }
        [Column(Name = "X_RETEM_ISS")]
        public bool xRetemIss
        {
            get;
            set;
        }
        [Column(Name = "NR_DIAS_DESCONTO_BOLETO")]
        public int nrDiasDescontoBoleto {
            get;
            set;
        }
        [Column(Name = "X_EXIBIR_HISTORICO_MOVIMENTACAO")]
        public bool xExibirHistoricoMovimentacao {
            get;
            set;
        }

        [Column(Name = "X_FORNECEDOR_DESPESA")]
        public bool xFornecedorDespesa {
            get;
            set;
        }

        [Column(Name="CD_CONTA_CONTABIL_FORNECEDOR_DESPESA")]
        public int? cdContaContabilFornecedorDespesa {
            get;
            set;
        }

        /// <summary>
        /// nrSequencial has no IsDbGenerated or AutoSync, so LINQ to SQL neither fills it in nor
        /// reads back a value the database assigns. It stays as assigned, 0 by default.
        /// </summary>
        [Column(Name = "NR_SEQUENCIAL")]
        public int nrSequencial {
            get;
            set;
        }

        [Column(Name = "CD_CLASSIFICACAO_FORNECEDOR")]
        public int? cdClassificacaoFornecedor {
            get;
            set;
        }
        [Column(Name = "PR_DESCONTO_FINANCEIRO")]
        public decimal prDescontoFinanceiro {
            get;
            set;
        }
        [Column(Name = "X_RETEM_INSS")]
        public bool xRetemInss
        {
            get;
            set;
        }
        [Column(Name = "X_RETEM_IRRF")]
        public bool xRetemIrrf
        {
            get;
            set;
        }
        /// <summary>
        /// xEntidadePublica is mapped as int, although the other X_ members shown are bool. It can
        /// hold values other than 0 and 1, and code has to compare it as a number.
        /// </summary>
        [Column(Name = "X_ENTIDADE_PUBLICA")]
        public int xEntidadePublica
        {
            get;
            set;
        }
        /// <summary>
        /// nrDiasLiberarVendas is int?, so NULL and 0 stay distinguishable.
        /// </summary>
        [Column(Name = "NR_DIAS_LIBERAR_VENDAS")]
        public int? nrDiasLiberarVendas{ get; set; }
        [Column(Name = "X_RETEM_PIS")]
        public bool xRetemPis
        {
            get;
            set;
        }
        [Column(Name = "X_RETEM_COFINS")]
        public bool xRetemCofins
        {
            get;
            set;
        }
        [Column(Name = "X_RETEM_CSLL")]
        public bool xRetemCsll
        {
            get;
            set;
        }
        [Column(Name = "PR_COTA_CAPITAL_FUNRURAL")]
        public decimal prCotaCapitalFunrural
        {
            get;
            set;
        }
        /// <summary>
        /// dsFiliaisAcesso is a single string. Whatever list it carries stays in the text form the
        /// caller wrote, because this class does not parse it.
        /// </summary>
        [Column(Name = "DS_FILIAIS_ACESSO")]
        public string dsFiliaisAcesso
        {
            get;
            set;
        }

        [Column(Name = "NR_MOPP")]
        public string nrMopp{ get; set; }

        [Column(Name = "DT_VALIDADE_MOPP")]
        public DateTime? dtValidadeMopp {
            get;
            set;
        }

        /// <summary>
        /// nrDiasValidadeOrcamento is a plain int that defaults to 0.
        /// </summary>
        [Column(Name = "NR_DIAS_VALIDADE_ORCAMENTO")]
        public int nrDiasValidadeOrcamento {
            get;
            set;
        }
     
        [Column(Name = "VL_COMISSAO_ENTREGA_NF_MONTAGEM_CARGA")]
        public decimal vlComissaoEntregaNfMontagemCarga
        {
            get;
            set;
        }
         
        [Column(Name = "DT_ABERTURA")]
        public DateTime? dtAbertura
        {
            get;
            set;
        }
         
        [Column(Name = "X_CONTRIBUINTE_REGIME_ESPECIAL")]
        public bool xContribuinteRegimeEspecial
        {
            get;
            set;
        }
         
        [Column(Name = "VL_PIS")]
        public decimal vlPis
        {
            get;
            set;
        }
         
        [Column(Name = "VL_INSS")]
        public decimal vlInss
        {
            get;
            set;
        }
         
        [Column(Name = "NR_INSS")]
        public string nrInss
        {
            get;
            set;
        }

        /// <summary>
        /// prMaximoDescontoAvista and prMaximoDescontoAprazo are separate non-nullable decimals
        /// that default to 0m. This class does not compare any discount against them.
        /// </summary>
        [Column(Name = "PR_MAXIMO_DESCONTO_AVISTA")]
        public decimal prMaximoDescontoAvista
        {
            get;
            set;
        }
        
        [Column(Name = "PR_MAXIMO_DESCONTO_APRAZO")]
        public decimal prMaximoDescontoAprazo
        {
            get;
            set;
        }
         
        [Column(Name = "X_PERMITE_GERAR_REMESSA")]
        public bool xPermiteGerarRemessa
        {
            get;
            set;
        }
        [Column(Name = "X_UTILIZA_GRADE_TRIBUTARIA")]
        public bool xUtilizaGradeTributaria
        {
            get;
            set;
        }
        /// <summary>
        /// cdVendedorIndicador is nullable but prComissaoVendedorIndicador is not, so a row without
        /// this reference still carries a commission value, 0m by default.
        /// </summary>
        [Column(Name = "CD_VENDEDOR_INDICADOR")]
        public int? cdVendedorIndicador
        {
            get;
            set;
        }
        [Column(Name = "PR_COMISSAO_VENDEDOR_INDICADOR")]
        public decimal prComissaoVendedorIndicador
        {
            get;
            set;
        }
        [Column(Name = "NR_PERIODICIDADE_VENDA")]
        public int? nrPeriodicidadeVenda
        {
            get;
            set;
        }
        [Column(Name = "DS_EMAIL_BOLETO")]
        public string dsEmailBoleto
        {
            get;
            set;
        }
        [Column(Name = "DS_EMAIL_PEDIDO")]
        public string dsEmailPedido
        {
            get;
            set;
        }
        [Column(Name = "DS_EMAIL_ORCAMENTO")]
        public string dsEmailOrcamento
        {
            get;
            set;
        }
        [Column(Name = "NR_REGISTRO_INTERNACIONAL")]
        public string nrRegistroInternacional
        {
            get;
            set;
        }
        /// <summary>
        /// cdConvenio and dtLimiteCreditoConvenio are nullable, but vlLimiteCreditoConvenio is not.
        /// An absent limit cannot be recorded: the value is 0m on a new object, and loading throws
        /// if the column is NULL.
        /// </summary>
        [Column(Name = "CD_CONVENIO")]
        public int? cdConvenio
        {
            get;
            set;
        }
        [Column(Name = "DT_LIMITE_CREDITO_CONVENIO")]
        public DateTime? dtLimiteCreditoConvenio
        {
            get;
            set;
        }
        [Column(Name = "VL_LIMITE_CREDITO_CONVENIO")]
        public decimal vlLimiteCreditoConvenio
        {
            get;
            set;
        }
        [Column(Name = "CD_EMPRESA_CONVENIO")]
        public int?cdEmpresaConvenio
        {
            get;
            set;
        }
        [Column(Name = "CD_CENTRO_CUSTO")]
        public int? cdCentroCusto
        {
            get;
            set;
        }
        [Column(Name = "PR_COMISSAO_VENDEDOR")]
        public decimal prComissaoVendedor
        {
            get;
            set;
        }
        [Column(Name = "DS_FILIAL_ENTIDADE")]
        public string dsFilialEntidade {
            get;
            set;
        }
        /// <summary>
        /// nrMelhorDiaDaVirada is a plain int stored independently of nrMelhorDia; each defaults to
        /// 0.
        /// </summary>
        [Column(Name = "NR_MELHOR_DIA_DA_VIRADA")]
        public int nrMelhorDiaDaVirada {
            get;
            set;
        }
        [Column(Name = "CD_TIPO_ORCAMENTO")]
        public int? cdTipoOrcamento {
            get;
            set;
        }
        [Column(Name = "CD_ALMOXARIFADO")]
        public int? cdAlmoxarifado {
            get;
            set;
        }
        [Column(Name = "X_ENVIAR_DOCUMENTO_XML_DUPLICATA_NFE")]
        public bool xEnviarDocumentoXmlDuplicataNfe {
            get;
            set;
        }
        [Column(Name = "X_EXIBIR_MOVIMENTACAO_ORDEM_COMPRA")]
        public bool xExibirMovimentacaoOrdemCompra {
            get;
            set;
        }

        [Column(Name = "AL_FUNRURAL")]
        public decimal alFunrural {
            get;
            set;
        }
       
        [Column(Name = "CD_OPERADORA")]
        public int?cdOperadora {
            get;
            set;
        }

        /// <summary>
        /// cdTransportadorRedespacho is a second nullable carrier reference next to
        /// cdTransportador. The two are independent columns.
        /// </summary>
        [Column(Name = "CD_TRANSPORTADOR_REDESPACHO")]
        public int?cdTransportadorRedespacho {
            get;
            set;
        }

        /// <summary>
        /// nrIndicadorInscEstadual and nrLocalTomador are non-nullable ints that are 0 on a new
        /// object. No set of allowed codes is enforced here.
        /// </summary>
        [Column(Name = "NR_INDICADOR_INSC_ESTADUAL")]
        public int nrIndicadorInscEstadual {
            get;
            set;
        }
         
        [Column(Name = "NR_LOCAL_TOMADOR")]
        public int nrLocalTomador {
            get;
            set;
        }
         
        /// <summary>
        /// cdClienteidEz is int? while cdProtocoloEz is a string, and either may be NULL
        /// independently.
        /// </summary>
        [Column(Name = "CD_CLIENTEID_EZ")]
        public int? cdClienteidEz {
            get;
            set;
        }
         
        [Column(Name = "CD_PROTOCOLO_EZ")]
        public string cdProtocoloEz {
            get;
            set;
        }
         
        /// <summary>
        /// Nothing here derives this value from nrCpfcnpj. Code that changes nrCpfcnpj has to
        /// assign this property too if the two columns are to match.
        /// </summary>
        [Column(Name = "NR_CPFCNPJ_SEM_FORMATO")]
        public string nrCpfcnpjSemFormato {
            get;
            set;
        }
        [Column(Name = "CD_DEPARTAMENTO")]
        public int? cdDepartamento {
            get;
            set;
        }
         
        /// <summary>
        /// nrHoraExpediente is a nullable TimeSpan that LINQ to SQL maps to a time value; null
        /// writes NULL.
        /// </summary>
        [Column(Name = "NR_HORA_EXPEDIENTE")]
        public TimeSpan? nrHoraExpediente {
            get;
            set;
        }

        /// <summary>
        /// This property carries its column's own name, and it maps the same way as the other
        /// string members.
        /// </summary>
        [Column(Name = "DS_TIPO")]
        public string DS_TIPO { get; set; }
    }
}
