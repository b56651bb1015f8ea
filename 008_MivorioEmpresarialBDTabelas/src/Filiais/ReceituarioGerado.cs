/*
 * Maps rows of TBL_RECEITUARIOS_GERADOS to objects through LinqToDB attributes, one property per
 * column, with no methods or logic. Reference columns such as CD_LANCAMENTO, CD_CLIENTE and
 * CD_MATERIAL are plain integer properties. No association attribute joins them to other tables
 * here, so any related row has to be fetched by a separate query on the stored code.
 */
using LinqToDB.Common;
using LinqToDB.Mapping;
using Mivorio.Empresarial.Utilitarios.Enums;
using System;
using System.Linq.Expressions;

namespace Mivorio.Empresarial.BD.Tabelas.Filiais
{
    /// <summary>
    /// Unlike ReceitaCrea, this class does not derive from TabelaBase, so nothing that base type
    /// declares is available on its instances.
    /// </summary>
    [Table(Name = "TBL_RECEITUARIOS_GERADOS")]
    public class ReceituarioGerado
    {
        #region Properties
        [Column(Name = "CD_RECEITUARIO")]
        public int Codigo { get; set; }

        [Column(Name = "CD_LANCAMENTO")]
        public int CodigoLancamento { get; set; }

        [Column(Name = "CD_ORIGEM")]
        public int CodigoOrigem { get; set; }

        /// <summary>
        /// DS_SERIE and NR_ART have the same column names as ReceitaCrea's Serie and NumeroArt.
        /// This class stores its own copy of those values and has no column holding a ReceitaCrea
        /// code.
        /// </summary>
        [Column(Name = "DS_SERIE")]
        public string Serie { get; set; }

        /// <summary>
        /// NumeroReceita is a nullable long, wider than the int NumeroUltimaReceita counter in
        /// ReceitaCrea, so assigning this value to that int needs an explicit cast.
        /// </summary>
        [Column(Name = "NR_RECEITA")]
        public long? NumeroReceita { get; set; }

        [Column(Name = "NR_ART")]
        public string NumeroArt { get; set; }

        [Column(Name = "DS_CIDADE")]
        public string Cidade { get; set; }

        [Column(Name = "DS_UF")]
        public string Uf { get; set; }

        [Column(Name = "DS_ENDERECO")]
        public string Endereco { get; set; }

        [Column(Name = "NR_CNPJ")]
        public string Cnpj { get; set; }

        [Column(Name = "DT_RECEITUARIO")]
        public DateTime? DataReceituario { get; set; }

        [Column(Name = "DS_REQUERENTE")]
        public string Requerente { get; set; }

        [Column(Name = "DS_CULTURA")]
        public string Cultura { get; set; }

        [Column(Name = "DS_DIAGNOSTICO")]
        public string Diagnostico { get; set; }

        [Column(Name = "DS_PRODUTO")]
        public string Produto { get; set; }

        [Column(Name = "DS_DOSAGEM")]
        public string Dosagem { get; set; }

        [Column(Name = "DS_EPOCA_APLICAR")]
        public string EpocaAplicar { get; set; }

        [Column(Name = "DS_EQUIPAMENTO")]
        public string Equipamento { get; set; }

        [Column(Name = "DS_FITOXIDADE")]
        public string Fitoxidade { get; set; }

        [Column(Name = "DS_OBSERVACOES")]
        public string Observacoes { get; set; }

        [Column(Name = "DS_AREA_TRATAR")]
        public string AreaTratar { get; set; }

        /// <summary>
        /// Quantidade is a nullable double, while the quantity and dose columns further down are
        /// non-nullable decimals. C# has no implicit conversion between double and decimal, so
        /// combining them, e.g. Quantidade * NumeroDose, needs a null check and a cast such as
        /// (decimal)Quantidade.Value.
        /// </summary>
        [Column(Name = "NR_QUANTIDADE")]
        public double? Quantidade { get; set; }

        [Column(Name = "DS_CARRENCIA")]
        public string Carencia { get; set; }

        [Column(Name = "DS_TOXIDADE")]
        public string Toxidade { get; set; }

        [Column(Name = "NR_ULTIMO_SEQUENCIAL")]
        public int? NumeroUltimoSequencial { get; set; }

        [Column(Name = "DS_PRODUTO_NF")]
        public string ProdutoNf { get; set; }

        [Column(Name = "DT_EMISSAO")]
        public DateTime? DataEmissao { get; set; }

        [Column(Name = "CD_EMPRESA")]
        public int? CodigoEmpresa { get; set; }

        [Column(Name = "CD_FILIAL")]
        public int? CodigoFilial { get; set; }

        [Column(Name = "CD_LANCAMENTO_OUTRAS")]
        public int? CodigoLancamentoOutras { get; set; }

        [Column(Name = "CD_RESPTECNICO")]
        public int? CodigoResponsavelTecnico { get; set; }

        [Column(Name = "DS_ORIENTACOES_MANEJO")]
        public string OrientacoesManejo { get; set; }

        [Column(Name = "NR_DOCUMENTO")]
        public int? NumeroDocumento { get; set; }

        [Column(Name = "CD_CLIENTE")]
        public int? CodigoCliente { get; set; }

        [Column(Name = "DS_PRINCIPIO_ATIVO")]
        public string PrincipioAtivo { get; set; }

        [Column(Name = "DS_UNIDADE")]
        public string Unidade { get; set; }

        [Column(Name = "NR_REGISTRO_MIN_AGRICULTURA")]
        public int? NumeroRegistroMinisterioAgricultura { get; set; }

        /// <summary>
        /// NumeroDosagemProduto, like the other decimal amounts below, starts at 0 on instances
        /// built in code, so an insert that leaves it unset writes 0 rather than NULL.
        /// </summary>
        [Column(Name = "NR_DOSAGEM_PRODUTO")]
        public decimal NumeroDosagemProduto { get; set; } = 0;

        [Column(Name = "DS_CALDA_AGUA")]
        public string CaldaAgua { get; set; }

        [Column(Name = "CD_MATERIAL")]
        public int? CodigoMaterial { get; set; }

        [Column(Name = "CD_CULTURA")]
        public int? CodigoCultura { get; set; }

        /// <summary>
        /// The SIGA codes are strings held beside the integer CodigoCultura and other numeric
        /// codes, and nothing in this class keeps the two kinds of code consistent.
        /// </summary>
        [Column(Name = "CD_AREA_TRATAR_SIGA")]
        public string CodigoAreaTratarSiga { get; set; }

        [Column(Name = "CD_CULTURA_SIGA")]
        public string CodigoCulturaSiga { get; set; }

        [Column(Name = "CD_DIAGNOSTICO_SIGA")]
        public string CodigoDiagnosticoSiga { get; set; }

        [Column(Name = "CD_MODALIDADE_APLICACAO")]
        public int? CodigoModalidadeAplicacao { get; set; }

        [Column(Name = "DS_MIP_MEP")]
        public string MipMep { get; set; }

        [Column(Name = "CD_DOSAGEM")]
        public int? CodigoDosagem { get; set; }

        /// <summary>
        /// Each CIDASC code is paired with its own description column. Both are stored as given,
        /// and neither is derived from the other here.
        /// </summary>
        [Column(Name = "CD_LOCALIDADE_CIDASC")]
        public int? CodigoLocalidadeCidasc { get; set; }

        [Column(Name = "DS_LOCALIDADE_CIDASC")]
        public string DescricaoLocalidadeCidasc { get; set; }

        [Column(Name = "CD_TIPO_LOGRADOURO_CIDASC")]
        public int? CodigoTipoLogradouroCidasc { get; set; }

        [Column(Name = "DS_TIPO_LOGRADOURO_CIDASC")]
        public string DescricaoTipoLogradouroCidasc { get; set; }

        [Column(Name = "DS_PROPRIEDADE_CIDASC")]
        public string PropriedadeCidasc { get; set; }

        [Column(Name = "NR_QUANTIDADE_CONSUMIDA")]
        public decimal NumeroQuantidadeConsumida { get; set; } = 0;

        [Column(Name = "NR_CAPACIDADE")]
        public decimal NumeroCapacidade { get; set; } = 0;

        [Column(Name = "NR_DOSE")]
        public decimal NumeroDose { get; set; } = 0;

        [Column(Name = "CD_UNIDADE_MEDIDA_CONVERTIDA")]
        public int? CodigoUnidadeMedidaConvertida { get; set; }

        /// <summary>
        /// CodigoStatusNfe is non-nullable and starts at 0, so a new instance has status 0 until a
        /// value is assigned.
        /// </summary>
        [Column(Name = "CD_STATUS_NFE")]
        public int CodigoStatusNfe { get; set; } = 0;

        #endregion Properties
    }
}
