using CrystalDecisions.CrystalReports.Engine;
using Mivorio.Empresarial.Entities.Configuracoes;
using System;
using System.Collections.Generic;

namespace Mivorio.Empresarial.Negocios.Relatorio
{
    /// <summary>
    /// Imprime os relatórios Crystal das telas: cada relatório se conecta ao banco da conexão dada.
    /// A impressão em si fica com o motor de relatórios (nestas máquinas, um substituto que nada
    /// imprime).
    /// </summary>
    public class RelatorioServico
    {
        private readonly ConexaoConfiguracao _conexao;

        public RelatorioServico(ConexaoConfiguracao conexao)
        {
            _conexao = conexao;
        }

        public void ImprimirRelatorio(ReportDocument relatorio)
        {
            Conectar(relatorio);
            relatorio.PrintToPrinter(1, false, 0, 0);
        }

        public void ImprimirRelatorio(string caminhoRelatorio, List<Tuple<string, object>> parametros)
        {
            var relatorio = new ReportDocument();
            relatorio.Load(caminhoRelatorio);
            foreach (var parametro in parametros)
                relatorio.SetParameterValue(parametro.Item1, parametro.Item2);
            ImprimirRelatorio(relatorio);
        }

        public void ImprimirRelatorioImpressaoPadrao(ReportDocument relatorio)
        {
            ImprimirRelatorio(relatorio);
        }

        private void Conectar(ReportDocument relatorio)
        {
            relatorio.SetDatabaseLogon(_conexao.NomeUsuario, _conexao.SenhaBanco, _conexao.Servidor, _conexao.NomeBanco);
        }
    }
}
