/*
 * Reads company data straight from the shared BancoContextoBase: the global status flagged as
 * finalization, and all billing flowchart entries of one company.
 */
using System.Collections.Generic;
using System.Linq;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas;
using Mivorio.Empresarial.BD.Tabelas.Faturamento;

namespace Mivorio.Empresarial.Repositorio.Empresa
{
    public class BuscaEmpresaServico
    {
        private readonly BancoContextoBase _contexto;

        public BuscaEmpresaServico(BancoContextoBase contexto)
        {
            _contexto = contexto;
        }

        public StatusGlobal ObterStatusGlobal()
        {
            // FirstOrDefault gives null when no status has Finalizacao set; no ordering is
            // applied, so if several are flagged, which one comes back is not fixed.
            return _contexto.StatusGlobais.Where(status => status.Finalizacao).FirstOrDefault();
        }

        public List<EmpresaFluxogramaFaturamento> ObterEmpresaFluxogramaFaturamentos(int codigoEmpresa)
        {
            return _contexto.EmpresaFluxogramasFaturamento.Where(fluxoGrama => fluxoGrama.CodigoEmpresa == codigoEmpresa).ToList();
        }
    }
}
