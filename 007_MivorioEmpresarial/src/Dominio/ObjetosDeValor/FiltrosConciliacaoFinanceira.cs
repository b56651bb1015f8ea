/*
 * Reconciliation filters in which every criterion except nrDocumento and isConciliado is nullable,
 * so each of those criteria can be left null. isConciliado defaults to false.
 */
using System;

namespace Mivorio.Empresarial.Dominio.ObjetosDeValor
{
    public class FiltrosConciliacaoFinanceira
    {
        public int? cdContaCorrente { get; set; }
        public DateTime? dtInicial { get; set; }
        public DateTime? dtFinal { get; set; }
        public int? cdEmpresa { get; set; }
        public int? cdFilial { get; set; }
        public int? cdEntidade { get; set; }
        public string nrDocumento { get; set; }
        public bool isConciliado { get; set; }
    } 
}
