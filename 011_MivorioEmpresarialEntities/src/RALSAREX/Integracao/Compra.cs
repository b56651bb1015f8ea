/*
 * Row of SEL_ACC_NFS: a supplier invoice with action, value, quantity, action and entry dates, and
 * branch code.
 */
using Mivorio.Empresarial.Repository.Resources.Attributes;
using System;

namespace Mivorio.Empresarial.Entities.RALSAREX.Integracao
{
    [Table("SEL_ACC_NFS")]
    public class Compra
    {
        [Field("codigoFornecedor")]
        public string FornecedorCodigo { get; set; }

        [Field("numeroNF")]
        public string NotaNumero { get; set; }

        /// <summary>
        /// The property is Situacao, but the source field is acao.
        /// </summary>
        [Field("acao")]
        public string Situacao { get; set; }

        [Field("valor")]
        public decimal Valor { get; set; }

        [Field("quantidade")]
        public decimal Quantidade { get; set; }

        /// <summary>
        /// AcaoData stays a string while Entrada is a DateTime, so only the entry date arrives
        /// typed.
        /// </summary>
        [Field("dataAcao")]
        public string AcaoData { get; set; }

        [Field("dataEntrada")]
        public DateTime Entrada { get; set; }

        /// <summary>
        /// Código da Empresa + Código da Filial FORMATADO. Ex.: 000001000000
        /// </summary>
        [Field("codigoFilial")]
        public string FilialCodigo { get; set; }
    }
}
