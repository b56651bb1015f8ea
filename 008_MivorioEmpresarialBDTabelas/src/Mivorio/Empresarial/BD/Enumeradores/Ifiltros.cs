/*
 * Declares the filter fields a search can share: document number, company, branch, note series and
 * an optional issue date.
 */
using System;

namespace Mivorio.Empresarial.BD.Enumeradores
{
    public interface Ifiltros
    {
        string NumeroDocumento { get; set; }
        int CodigoEmpresa { get; set; }        
        int CodigoFilial { get; set; }
        string CodigoSerieNota { get; set; }
        DateTime? DataEmissao  { get; set; }
    }
}
