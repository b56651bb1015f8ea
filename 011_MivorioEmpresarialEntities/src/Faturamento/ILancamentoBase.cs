/*
 * Posting base that adds an optional issue date and a value to the identifying code.
 */
using System;

namespace Mivorio.Empresarial.Entities.Faturamento
{
    public interface ILancamentoBase : IMovimentacao
    {
        //QU/QM - DATA_ORC_PED_NFV
        DateTime? DataEmissao { get; set; }
        //QU/QM - VR_ORC_PED_NFV
        decimal Valor { get; set; }
    }
}
