/*
 * Maps TBL_MATERIAIS_ESTOQUE through LINQ to SQL, keyed by CD_ID. Each row holds a material's
 * kardex movement date and two flags for cost and stock calculation, per company and branch.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Entities.Estoque
{
    [Table(Name = "TBL_MATERIAIS_ESTOQUE")]
    public class MaterialEstoque
    {
        [Column(IsPrimaryKey = true, Name = "CD_ID")]
        public int Codigo { get; set; }

        [Column(Name = "CD_MATERIAL")]
        public int CodigoMaterial { get; set; }

        [Column(Name = "DT_MOVKARDEX")]
        public DateTime DataMovimentacaoKardex { get; set; }

        /// <summary>
        /// Both X_ columns map to bool, so their stored values must convert to true or false when
        /// loaded.
        /// </summary>
        [Column(Name = "X_CALCCUSTO")]
        public bool CalculaCusto { get; set; }

        [Column(Name = "X_CALCESTOQUE")]
        public bool CalculaEstoque { get; set; }

        [Column(Name = "CD_FILIAL")]
        public int CodigoFilial { get; set; }

        [Column(Name = "CD_EMPRESA")]
        public int CodigoEmpresa { get; set; }
    }
}
