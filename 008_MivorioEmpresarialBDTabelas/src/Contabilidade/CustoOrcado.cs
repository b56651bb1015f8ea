/*
 * Maps TBL_CUSTOS_ORCADOS for LinqToDB. Each row holds a budgeted amount for one cost centre,
 * entity and management account over the period from DataInicio to DataFim.
 * CustoCentroCusto.CustosOrcados reaches these rows through CodigoCentroCusto.
 */
using System;
using LinqToDB.Mapping;

namespace Mivorio.Empresarial.BD.Tabelas.Contabilidade
{
    [Table(Name = "TBL_CUSTOS_ORCADOS")]
    public class CustoOrcado
    {
        /// <summary>
        /// CD_ID carries no key attribute here, so LinqToDB sees no primary key for this class.
        /// </summary>
        [Column(Name = "CD_ID")]
        public int Codigo { get; set; }
        [Column(Name = "CD_EMPRESA")]
        public int CodigoEmpresa { get; set; }
        [Column(Name = "CD_FILIAL")]
        public int CodigoFilial { get; set; }
        [Column(Name = "CD_USUARIO")]
        public int CodigoUsuario { get; set; }
        [Column(Name = "CD_USUARIOAT")]
        public int CodgoUsuarioAt { get; set; }
        /// <summary>
        /// Join column used by the CustosOrcados association in CustoCentroCusto.
        /// </summary>
        [Column(Name = "CD_CENTRO_CUSTO")]
        public int CodigoCentroCusto { get; set; }
        [Column(Name = "DT_CADASTRO")]
        public DateTime DataCadastro { get; set; }
        [Column(Name = "DT_ATUALIZACAO")]
        public DateTime DataAtualizacao { get; set; }
        [Column(Name = "DT_INICIO")]
        public DateTime DataInicio { get; set; }
        [Column(Name = "DT_FIM")]
        public DateTime DataFim { get; set; }
        [Column(Name = "VL_ORCADO")]
        public decimal ValorOrcado { get; set; }
        [Column(Name = "CD_ENTIDADE")]
        public int CodigoEntidade { get; set; }
        [Column(Name = "CD_CONTA_GERENCIAL")]
        public int CodigoContaGerencial { get; set; }
    }
}
