/*
 * Maps TBL_SERVICO_CONTRATO rows through LINQ to SQL attributes. Each row ties a contract code, a
 * service code and a seller code to a quantity and a value. Unlike the Cadastros entities, it
 * implements no interface and carries no user or date columns.
 */
using Mivorio.Empresarial.Entities.Faturamento.Contratos;
using System;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Entities.Faturamento.Contratos
{
    [Table(Name = "TBL_SERVICO_CONTRATO")]
    public class ServicoContratado
    {

        #region Propriedades

        [Column(Name = "CD_CODIGO", IsPrimaryKey = true)]
        public Int32 Codigo { get; set; }

        [Column(Name = "CD_CONTRATO")]
        public Int32 CodigoContrato { get; set; }

        [Column(Name = "CD_SERVICO")]
        public Int32 CodigoServico { get; set; }

        [Column(Name = "CD_VENDEDOR")]
        public Int32 CodigoVendedor { get; set; }

        /// <summary>
        /// Both amounts are Decimal, so a quantity may be fractional.
        /// </summary>
        [Column(Name = "VL_QUANTIDADE")]
        public Decimal ValorQuantidade { get; set; }

        [Column(Name = "VL_SERVICO")]
        public Decimal ValorServico { get; set; }

        #endregion Propriedades

    }
}
