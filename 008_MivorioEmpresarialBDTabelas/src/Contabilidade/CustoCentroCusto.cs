/*
 * Maps TBL_CUSTOS_CENTRO_CUSTOS for LinqToDB and links each cost centre row to three child tables,
 * CustosDesdobrados, CustoOrcado and ReceitaARealizar, by matching CodigoCentroCusto on both
 * sides. The three lists stay unfilled unless a query asks LinqToDB to load them, for example
 * through LoadWith.
 */
using System;
using System.Collections.Generic;
using LinqToDB.Mapping;
using Mivorio.Empresarial.BD.Tabelas.Contabilidade.Enums;

namespace Mivorio.Empresarial.BD.Tabelas.Contabilidade
{
    [Table(Name = "TBL_CUSTOS_CENTRO_CUSTOS")]
    public class CustoCentroCusto
    {
        /// <summary>
        /// No column in this class is marked IsPrimaryKey, but all three associations below join on
        /// this value.
        /// </summary>
        [Column(Name = "CD_CENTRO_CUSTO")]
        public int CodigoCentroCusto { get; set; }
        [Column(Name = "CD_EMPRESA")]
        public int CodigoEmpresa { get; set; }
        [Column(Name = "CD_USUARIO")]
        public int CodigoUsuario { get; set; }
        [Column(Name = "CD_USUARIOAT")]
        public int CodigoUsuarioAt { get; set; }
        [Column(Name = "DS_CENTRO_CUSTO")]
        public string DescricaoCentroCusto { get; set; }
        [Column(Name = "DS_CLASSIFICACAO")]
        public string DescricaoClassificacao { get; set; }
        [Column(Name = "DT_CADASTRO")]
        public DateTime DataCadastro { get; set; }
        [Column(Name = "DT_ATUALIZACAO")]
        public DateTime DataAtualizacao { get; set; }
        /// <summary>
        /// Typed as TipoCentroCustoEnum rather than a plain int, so LinqToDB converts X_TIPO to and
        /// from that enum when it reads and writes.
        /// </summary>
        [Column(Name = "X_TIPO")]
        public TipoCentroCustoEnum xTipo { get; set; }
        [Column(Name = "DS_OBS")]
        public string DescricaoObs { get; set; }
        /// <summary>
        /// Maps the X_ATIVO column to a bool.
        /// </summary>
        [Column(Name = "X_ATIVO")]
        public bool xAtivo { get; set; }
        [Column(Name = "NR_DESPESA_DRE")]
        public int NumeroDespesaDre { get; set; }
        /// <summary>
        /// Each association is one-to-many: every child row whose CodigoCentroCusto equals this
        /// row's value belongs in the list.
        /// </summary>
        [Association(ThisKey = "CodigoCentroCusto", OtherKey = "CodigoCentroCusto")]
        public List<CustosDesdobrados> CustosDesdobrados { get; set; }
        [Association(ThisKey = "CodigoCentroCusto", OtherKey = "CodigoCentroCusto")]
        public List<CustoOrcado> CustosOrcados { get; set; }
        [Association(ThisKey = "CodigoCentroCusto", OtherKey = "CodigoCentroCusto")]
        public List<ReceitaARealizar> ReceitasRealizar { get; set; }
    }
}
