/*
 * Maps rows of TBL_RECEITUARIOS_GERADOS for LINQ to SQL. Almost every column, including codes,
 * dates and quantities, is a string, so parsing and formatting belong to callers; only the last
 * four properties are typed as decimal or int. No property is flagged IsPrimaryKey, so LINQ to SQL
 * allows reading this table but rejects inserts, updates and deletes through a DataContext.
 */
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Dominio.Entidades
{
    [Table(Name = "TBL_RECEITUARIOS_GERADOS")]
    public class ReceituarioGerado
    {
        /// <summary>
        /// CD_RECEITUARIO is text like the other codes, so ordering its values numerically would
        /// need parsing first.
        /// </summary>
        [Column(Name = "CD_RECEITUARIO")]
        public string cdReceituario { get; set; }

        [Column(Name = "CD_LANCAMENTO")]
        public string cdLancamento { get; set; }

        [Column(Name = "CD_ORIGEM")]
        public string cdOrigem { get; set; }

        [Column(Name = "DS_SERIE")]
        public string dsSerie { get; set; }

        [Column(Name = "NR_RECEITA")]
        public string nrReceita { get; set; }

        [Column(Name = "NR_ART")]
        public string nrArt { get; set; }

        [Column(Name = "DS_CIDADE")]
        public string dsCidade { get; set; }

        [Column(Name = "DS_UF")]
        public string dsUf { get; set; }

        [Column(Name = "DS_ENDERECO")]
        public string dsEndereco { get; set; }

        [Column(Name = "NR_CNPJ")]
        public string nrCnpj { get; set; }

        /// <summary>
        /// The date is kept as text and no format is imposed here, so sorting or comparing these
        /// values compares strings, not dates.
        /// </summary>
        [Column(Name = "DT_RECEITUARIO")]
        public string dtReceituario { get; set; }

        [Column(Name = "DS_REQUERENTE")]
        public string dsRequerente { get; set; }

        /// <summary>
        /// CD_CULTURA and DS_CULTURA coexist with CD_CULTURA_SIGA further down; the two codes are
        /// separate columns and this class does not keep them in step.
        /// </summary>
        [Column(Name = "CD_CULTURA")]
        public string cdCultura { get; set; }

        [Column(Name = "DS_CULTURA")]
        public string dsCultura { get; set; }

        [Column(Name = "DS_DIAGNOSTICO")]
        public string dsDiagnostico { get; set; }

        [Column(Name = "DS_PRODUTO")]
        public string dsProduto { get; set; }

        [Column(Name = "DS_DOSAGEM")]
        public string dsDosagem { get; set; }

        [Column(Name = "DS_EPOCA_APLICAR")]
        public string dsEpocaAplicar { get; set; }

        [Column(Name = "DS_EQUIPAMENTO")]
        public string dsEquipamento { get; set; }

        [Column(Name = "DS_FITOXIDADE")]
        public string dsFitoxidade { get; set; }

        [Column(Name = "DS_OBSERVACOES")]
        public string dsObservacoes { get; set; }

        [Column(Name = "DS_AREA_TRATAR")]
        public string dsAreaTratar { get; set; }

        /// <summary>
        /// A string quantity, unlike the decimal nrQuantidadeConsumida; text such as "1,5" or "1.5"
        /// parses differently depending on the culture used.
        /// </summary>
        [Column(Name = "NR_QUANTIDADE")]
        public string nrQuantidade { get; set; }

        [Column(Name = "DS_CARRENCIA")]
        public string dsCarrencia { get; set; }

        [Column(Name = "DS_TOXIDADE")]
        public string dsToxidade { get; set; }

        [Column(Name = "NR_ULTIMO_SEQUENCIAL")]
        public string nrUltimoSequencial { get; set; }

        [Column(Name = "DS_PRODUTO_NF")]
        public string dsProdutoNf { get; set; }

        [Column(Name = "DT_EMISSAO")]
        public string dtEmissao { get; set; }

        /// <summary>
        /// A second launch reference beside CD_LANCAMENTO; both are strings, so a NULL in either
        /// column loads as null.
        /// </summary>
        [Column(Name = "CD_LANCAMENTO_OUTRAS")]
        public string cdLancamentoOutras { get; set; }

        [Column(Name = "CD_FILIAL")]
        public string cdFilial { get; set; }

        [Column(Name = "CD_EMPRESA")]
        public string cdEmpresa { get; set; }

        [Column(Name = "CD_RESPTECNICO")]
        public string cdResptecnico { get; set; }

        [Column(Name = "DS_ORIENTACOES_MANEJO")]
        public string dsOrientacoesManejo { get; set; }

        [Column(Name = "NR_DOCUMENTO")]
        public string nrDocumento { get; set; }

        [Column(Name = "CD_CLIENTE")]
        public string cdCliente { get; set; }

        [Column(Name = "DS_PRINCIPIO_ATIVO")]
        public string dsPrincipioAtivo { get; set; }

        [Column(Name = "NR_REGISTRO_MIN_AGRICULTURA")]
        public string nrRegistroMinAgricultura { get; set; }

        [Column(Name = "DS_UNIDADE")]
        public string dsUnidade { get; set; }

        /// <summary>
        /// Text dosage, separate from the numeric nrDose and the code in cdDosagem; nothing here
        /// derives one from another.
        /// </summary>
        [Column(Name = "NR_DOSAGEM_PRODUTO")]
        public string nrDosagemProduto { get; set; }

        [Column(Name = "DS_CALDA_AGUA")]
        public string dsCaldaAgua { get; set; }

        [Column(Name = "CD_MATERIAL")]
        public string cdMaterial { get; set; }

        [Column(Name = "CD_AREA_TRATAR_SIGA")]
        public string cdAreaTratarSiga { get; set; }

        [Column(Name = "CD_CULTURA_SIGA")]
        public string cdCulturaSiga { get; set; }

        [Column(Name = "CD_DIAGNOSTICO_SIGA")]
        public string cdDiagnosticoSiga { get; set; }

        [Column(Name = "CD_MODALIDADE_APLICACAO")]
        public string cdModalidadeAplicacao { get; set; }

        [Column(Name = "DS_MIP_MEP")]
        public string dsMipMep { get; set; }

        [Column(Name = "CD_DOSAGEM")]
        public string cdDosagem { get; set; }

        /// <summary>
        /// CIDASC locality and street type each have a code and a description column, while
        /// DS_PROPRIEDADE_CIDASC has only a description.
        /// </summary>
        [Column(Name = "CD_LOCALIDADE_CIDASC")]
        public string cdLocalidadeCidasc { get; set; }

        [Column(Name = "CD_TIPO_LOGRADOURO_CIDASC")]
        public string cdTipoLogradouroCidasc { get; set; }

        [Column(Name = "DS_PROPRIEDADE_CIDASC")]
        public string dsPropriedadeCidasc { get; set; }

        [Column(Name = "DS_LOCALIDADE_CIDASC")]
        public string dsLocalidadeCidasc { get; set; }

        [Column(Name = "DS_TIPO_LOGRADOURO_CIDASC")]
        public string dsTipoLogradouroCidasc { get; set; }

        /// <summary>
        /// Two item-note identifiers, both strings, mapped from distinct columns.
        /// </summary>
        [Column(Name = "CD_ID_ITEM_NOTA")]
        public string cdIdItemNota { get; set; }

        [Column(Name = "CD_ITEM_NOTA")]
        public string cdItemNota { get; set; }

        /// <summary>
        /// From here down the types are non-nullable decimal and int, so a NULL in these columns
        /// makes loading the row throw; they line up with nrQuantidadeASerConsumida, nrCapacidade,
        /// nrDose and cdUnidadeMedidaConvertida of QuantidadeConsumoConvertidaSiga.
        /// </summary>
        [Column(Name = "NR_QUANTIDADE_CONSUMIDA")]
        public decimal nrQuantidadeConsumida { get; set; }

        [Column(Name = "NR_CAPACIDADE")]
        public decimal nrCapacidade { get; set; }

        [Column(Name = "NR_DOSE")]
        public decimal nrDose { get; set; }

        [Column(Name = "CD_UNIDADE_MEDIDA_CONVERTIDA")]
        public int cdUnidadeMedidaConvertida { get; set; }
    }
}
