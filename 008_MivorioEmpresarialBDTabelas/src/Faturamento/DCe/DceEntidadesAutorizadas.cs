/*
 * Maps rows of SEL_DCE_ENTIDADES_AUTORIZADAS to DceEntidadesAutorizadas for LinqToDB; each row
 * ties a CD_LANCAMENTO and CD_ITEM pair to an entity with its description and CPF or CNPJ number.
 */
using System;
using LinqToDB;
using LinqToDB.Mapping;

namespace Mivorio.Empresarial.BD.Tabelas.Faturamento.DCe
{
    [Table(Name = "SEL_DCE_ENTIDADES_AUTORIZADAS")]
    public class DceEntidadesAutorizadas
    {
        #region CAMPOS 
        /// <summary>
        /// Only CD_LANCAMENTO is declared as key; CD_ITEM is an ordinary column in this mapping.
        /// </summary>
        [Column(Name = "CD_LANCAMENTO", IsPrimaryKey = true)]
        public int Codigo { get; set; }
        [Column(Name = "CD_ITEM")]
        public int CodigoItem { get; set; }
        [Column(Name = "CD_ENTIDADE")]
        public int CodigoEntidade { get; set; }
        [Column(Name = "DS_ENTIDADE")]
        public string DescricaoEntidade { get; set; }
        [Column(Name = "NR_CPFCNPJ")]
        public string NumeroCpfCnpj { get; set; }
        [Column(Name = "DT_CADASTRO")]
        public DateTime DataCadastro { get; set; }
        [Column(Name = "DT_ATUALIZACAO")]
        public DateTime DataAtualizacao { get; set; }
        #endregion
    }
}
