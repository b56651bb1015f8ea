/*
 * Maps rows of SEL_EXPORTAR_SIGA through LINQ to SQL attributes. Each row joins a material and its
 * unit data with a document, a quantity, and the registration and address fields of an entity. No
 * member is IsPrimaryKey, so LINQ to SQL can read these objects but will not insert, update or
 * delete them.
 */
using System;
using System.Data.Linq.Mapping;
using System.Data.SqlTypes;

namespace Mivorio.Empresarial.Dominio.Entidades
{
    [Table(Name = "SEL_EXPORTAR_SIGA")]
    public class MovimentoSIGA
    {
        [Column(Name = "CD_MATERIAL")]
        public int cdMaterial { get; set; }

        [Column(Name = "NR_REGISTRO_MIN_AGRICULTURA")]
        public string nrRegistroMinAgricultura { get; set; }

        [Column(Name = "CD_UNIDADE")]
        public int cdUnidade { get; set; }

        [Column(Name = "NR_CAPACIDADE")]
        public decimal nrCapacidade { get; set; }

        /// <summary>
        /// This is a string here, whereas MaterialUnidade maps its CD_UNIDADE_AGROTOXICO column as
        /// int?.
        /// </summary>
        [Column(Name = "CD_UNIDADE_AGROTOXICO")]
        public string cdUnidadeAgrotoxico { get; set; }

        [Column(Name = "NR_DOCUMENTO")]
        public int? nrDocumento { get; set; }

        [Column(Name = "CD_SERIE_NF")]
        public int? cdSerieNf { get; set; }

        [Column(Name = "DT_EMISSAO")]
        public DateTime dtEmissao { get; set; }

        [Column(Name = "NR_QUANTIDADE")]
        public decimal nrQuantidade { get; set; }

        [Column(Name = "NR_RECEITA_AGRONOMICA")]
        public string nrReceitaAgronomica { get; set; }

        /// <summary>
        /// Holding this as a string keeps any leading zeros in the stored number, which an int
        /// would drop; nrCep is kept the same way.
        /// </summary>
        [Column(Name = "NR_CPFCNPJ")]
        public string nrCpfcnpj { get; set; }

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

        [Column(Name = "CD_RAIS_CIDADE")]
        public int cdRaisCidade { get; set; }

        [Column(Name = "CD_RAIS_ESTADO")]
        public string cdRaisEstado { get; set; }

        /// <summary>
        /// This is a non-nullable int, like cdRaisCidade and cdUnidade, so a NULL in it makes LINQ
        /// to SQL throw when the row is read.
        /// </summary>
        [Column(Name = "NR_INDICADOR_ENTRADA_SAIDA_NOTA")]
        public int nrIndicadorEntradaSaidaNota { get; set; }
    }
}
