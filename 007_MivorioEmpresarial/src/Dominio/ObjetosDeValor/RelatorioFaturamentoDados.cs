/*
 * Groups four source lists for a billing report (products, services, PDV and PDV services), and
 * each list stays null until it is assigned.
 */
using System.Collections.Generic;
using Mivorio.Empresarial.Dominio.Entidades;

namespace Mivorio.Empresarial.Dominio.ObjetosDeValor
{
    public class RelatorioFaturamentoDados
    {
        public List<SourceRelatorioFaturamento> dadosFaturamento { get; set; }
        public List<SourceRelatorioFaturamentoServico> dadosFaturamentoServico { get; set; }
        public List<SourceRelatorioFaturamentoPDV> dadosFaturamentoPDV { get; set; }
        public List<SourceRelatorioFaturamentoPDVServico> dadosFaturamentoPDVServico { get; set; }
    }
}
