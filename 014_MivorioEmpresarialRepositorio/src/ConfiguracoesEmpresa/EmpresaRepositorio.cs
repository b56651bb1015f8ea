/*
 * Reads companies and their tax settings through LINQ over the Empresas and Impostos sets of the
 * injected BancoContextoBase. Each method runs its own query on that context and keeps no other
 * state. The alias makes Empresa mean the BD.Tabelas table type.
 */
using System.Collections.Generic;
using System.Linq;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas;
using Mivorio.Empresarial.Entities.Impostos;

namespace Mivorio.Empresarial.Repositorio.ConfiguracoesEmpresa
{
    using Empresa = Mivorio.Empresarial.BD.Tabelas.Empresa;
    public class EmpresaRepositorio
    {
        private readonly BancoContextoBase _contexto;

        public EmpresaRepositorio(BancoContextoBase contexto)
        {
            _contexto = contexto;
        }

        public Empresa BuscarEmpresa(int codigoEmpresa)
        {
            // Returns the first company with that code, or the default when none matches.
            return _contexto.Empresas.Where(empresa => empresa.Codigo == codigoEmpresa).FirstOrDefault();
        }

        public List<Empresa> BuscarEmpresas()
        {
            // Loads every company row into a list.
            return _contexto.Empresas.Select(empresa => empresa).ToList();
        }

        public Empresa BuscarDadosEmpresaTecnoSpeed(int codigoEmpresa)
        {
            // Runs the same query as BuscarEmpresa.
            return _contexto.Empresas.Where(empresa => empresa.Codigo == codigoEmpresa).FirstOrDefault();
        }

        public Imposto BuscarImpostosEmpresa(int codigoEmpresa)
        {
            // Returns the first tax row for the company. If several rows match, which one comes
            // first is not set by an ordering.
            return _contexto.Impostos.Where(impostos => impostos.CodigoEmpresa == codigoEmpresa).FirstOrDefault();
        }
    }
}
