/*
 * Declares settable properties that every implementing type must expose; it holds no behaviour
 * itself.
 */
using System;

namespace Mivorio.Empresarial.BD.Tabelas
{
    public interface ILancamentoFiscalContabil
    {
        Int32 Codigo { get; set; }
        String NumeroDocumento { get; set; }
        Int32 CodigoEmpresa { get; set; }
        Int32 CodigoFilial { get; set; }
        Int32 CodigoEntidade { get; set; }
        /// <summary>
        /// Nullable, so an implementer can leave the date unset.
        /// </summary>
        DateTime? DataEmissao { get; set; }
    }
}
