/*
 * Maps rows of SEL_EXPORTAR_SIGA_RECEITUARIO to a LINQ to SQL class whose properties name their
 * source columns. No column is marked IsPrimaryKey, so a DataContext can query this type but
 * refuses to insert, update or delete it. For the same reason, identity tracking does not merge
 * rows that repeat the same cdReceituario. Document numbers such as nrCpfcnpj, nrCep and nrReceita
 * are strings, which keeps leading zeros and any punctuation exactly as stored.
 */
using System;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Dominio.Entidades
{
    [Table(Name = "SEL_EXPORTAR_SIGA_RECEITUARIO")]
    public class ReceituarioSIGA
    {
        [Column(Name = "CD_RECEITUARIO")]
        public int cdReceituario { get; set; }

        [Column(Name = "CPF_RESPONSAVEL_TECNICO")]
        public string cpfResponsavelTecnico { get; set; }

        [Column(Name = "NR_RECEITA")]
        public string nrReceita { get; set; }

        [Column(Name = "NR_ART")]
        public string nrArt { get; set; }

        [Column(Name = "DS_DOSAGEM")]
        public string dsDosagem { get; set; }

        /// <summary>
        /// nrDosagemProduto is a non-nullable decimal, so a null in its column stops the row from
        /// loading, while the quantity columns below use float? and accept null.
        /// </summary>
        [Column(Name = "NR_DOSAGEM_PRODUTO")]
        public decimal nrDosagemProduto { get; set; }

        [Column(Name = "DS_EPOCA_APLICAR")]
        public string dsEpocaAplicar { get; set; }

        [Column(Name = "DS_AREA_TRATAR")]
        public string dsAreaTratar { get; set; }

        /// <summary>
        /// A float holds about seven significant digits, so a quantity of 12345.678 is stored as
        /// the nearest float, 12345.677734375. Keep this in mind before comparing or summing these
        /// values exactly, and note that nrQuantidadeConsumida behaves the same way.
        /// </summary>
        [Column(Name = "NR_QUANTIDADE")]
        public float? nrQuantidade { get; set; }

        [Column(Name = "DS_CARRENCIA")]
        public string dsCarrencia { get; set; }

        [Column(Name = "DS_ORIENTACOES_MANEJO")]
        public string dsOrientacoesManejo { get; set; }

        [Column(Name = "NR_CPFCNPJ")]
        public string nrCpfcnpj { get; set; }

        /// <summary>
        /// indicadorCpf and nrNumero are nullable ints, so rows where these columns are null still
        /// load, and callers see null rather than 0.
        /// </summary>
        [Column(Name = "INDICADOR_CPF")]
        public int? indicadorCpf { get; set; }

        [Column(Name = "DS_FANTASIA")]
        public string dsFantasia { get; set; }

        [Column(Name = "DS_ENTIDADE")]
        public string dsEntidade { get; set; }

        [Column(Name = "DS_ENDERECO")]
        public string dsEndereco { get; set; }

        [Column(Name = "NR_NUMERO")]
        public int? nrNumero { get; set; }

        [Column(Name = "DS_COMPLEMENTO")]
        public string dsComplemento { get; set; }

        [Column(Name = "DS_BAIRRO")]
        public string dsBairro { get; set; }

        [Column(Name = "NR_CEP")]
        public string nrCep { get; set; }

        /// <summary>
        /// cdRaisCidade is a non-nullable int while cdRaisEstado is a string, so a null city code
        /// stops the row from loading, but a null state code simply arrives as null.
        /// </summary>
        [Column(Name = "CD_RAIS_CIDADE")]
        public int cdRaisCidade { get; set; }

        [Column(Name = "CD_RAIS_ESTADO")]
        public string cdRaisEstado { get; set; }

        [Column(Name = "NR_INDICADOR_ENTRADA_SAIDA_NOTA")]
        public int nrIndicadorEntradaSaidaNota { get; set; }

        [Column(Name = "DT_EMISSAO")]
        public DateTime dtEmissao { get; set; }

        [Column(Name = "CD_UNIDADE_AGROTOXICO")]
        public string cdUnidadeAgrotoxico { get; set; }

        [Column(Name = "CD_AREA_TRATAR_SIGA")]
        public string cdAreaTratarSiga { get; set; }

        [Column(Name = "NR_REGISTRO_MIN_AGRICULTURA")]
        public string nrRegistroMinAgricultura { get; set; }

        [Column(Name = "CD_DIAGNOSTICO_SIGA")]
        public string cdDiagnosticoSiga { get; set; }

        [Column(Name = "CD_CULTURA_SIGA")]
        public string cdCulturaSiga { get; set; }

        [Column(Name = "CD_DOSAGEM")]
        public int? cdDosagem { get; set; }

        [Column(Name = "DS_SERIE")]
        public string dsSerie { get; set; }

        [Column(Name = "DS_MIP_MEP")]
        public string dsMipMep { get; set; }

        [Column(Name = "DS_OBSERVACOES")]
        public string dsObservacoes { get; set; }

        [Column(Name = "DS_INSTRUCAO")]
        public string dsInstrucao { get; set; }

        [Column(Name = "DS_MODALIDADE")]
        public string dsModalidade { get; set; }

        [Column(Name = "NR_QUANTIDADE_CONSUMIDA")]
        public float? nrQuantidadeConsumida { get; set; }

        [Column(Name = "CD_UNIDADE_MEDIDA_CONVERTIDA")]
        public string cdUnidadeMedidaConvertida { get; set; }
    }
}
