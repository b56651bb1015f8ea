/*
 * Serves warehouse data through BancoContextoBase: stock rows of a material within a company and
 * filial, warehouse lookups, and per-user and per-group access entries that can be listed,
 * fetched, added and removed. Reads filter the context's sets with LINQ, while writes go to the
 * context's Inserir and Deletar.
 */
using System.Collections.Generic;
using System.Linq;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas;
using Mivorio.Empresarial.BD.Tabelas.Estoque;

namespace Mivorio.Empresarial.Repositorio.Estoque.Almoxarifado
{
    public class BuscaAlmoxarifadoServico
    {
        private readonly BancoContextoBase _contextoIoc;

        public BuscaAlmoxarifadoServico(BancoContextoBase contexto)
        {
            _contextoIoc = contexto;
        }

        public IQueryable<MaterialEstoqueAlmoxarifado> BuscarMateriaisEstoqueAlmoxarifado(int codigoMaterial,
            int codigoEmpresa, int codigoFilial)
        {
            // Inner-joins warehouses to stock rows on CodigoAlmoxarifado, then keeps rows of the
            // material whose warehouse belongs to the given company and filial; a stock row
            // repeats once per warehouse row sharing its code. The IQueryable is returned
            // unexecuted, so callers can add filters before it runs.
            return _contextoIoc.MateriaisAlmoxarifado.Join(
                    _contextoIoc.MaterialEstoqueAlmoxarifado,
                    materialAlmoxarifado => materialAlmoxarifado.CodigoAlmoxarifado,
                    materialEstoqueAlmoxarifado => materialEstoqueAlmoxarifado.CodigoAlmoxarifado,
                    (materialAlmoxarifado, materialEstoqueAlmoxarifado) =>
                        new {materialAlmoxarifado, materialEstoqueAlmoxarifado})
                .Where(h => h.materialEstoqueAlmoxarifado.CodigoMaterial == codigoMaterial)
                .Where(h => h.materialAlmoxarifado.CodigoEmpresa == codigoEmpresa)
                .Where(h => h.materialAlmoxarifado.CodigoFilial == codigoFilial)
                .Select(h => h.materialEstoqueAlmoxarifado);
        }
        
        public List<AcessosAlmoxarifado> BuscarAlmoxarifadosAcessos(int codigoUsuario)
        {
            // Returns an empty list when the user has no access rows.
            return _contextoIoc.AcessosAlmoxarifados.Where(AcessosAlmoxarifados =>
                AcessosAlmoxarifados.CodigoUsuario == codigoUsuario).ToList();
        }

        public MaterialAlmoxarifado BuscarAlmoxarifado(int codigoAlmoxarifado)
        {
            // Returns null when no warehouse has this code.
            return _contextoIoc.MateriaisAlmoxarifado
                .Where(almoxarifado => almoxarifado.CodigoAlmoxarifado == codigoAlmoxarifado).FirstOrDefault();
        }

        public void InserirAlmoxarifadoAcesso(AcessosAlmoxarifado almoxarifado)
        {
            _contextoIoc.Inserir(almoxarifado);
        }

        public void DeletarAlmoxarifadoAcesso(AcessosAlmoxarifado almoxarifado)
        {
            _contextoIoc.Deletar(almoxarifado);
        }

        public List<AcessosGrupoAlmoxarifado> BuscarAlmoxarifadosGrupoAcessos(int codigoGrupo)
        {
            return _contextoIoc.AcessosGrupoAlmoxarifados.Where(AcessosAlmoxarifados =>
                AcessosAlmoxarifados.CodigoGrupo == codigoGrupo).ToList();
        }

        public void InserirAlmoxarifadoAcessoGrupo(AcessosGrupoAlmoxarifado almoxarifado)
        {
            _contextoIoc.Inserir(almoxarifado);
        }

        public void DeletarAlmoxarifadoAcessoGrupo(AcessosGrupoAlmoxarifado almoxarifado)
        {
            _contextoIoc.Deletar(almoxarifado);
        }

        public AcessosGrupoAlmoxarifado BuscarAlmoxarifadoGrupoAcesso(int codigoAlmoxarifado)
        {
            // Matches on the warehouse only, so with several groups linked to it the first one
            // found is returned, and null when there are none.
            return _contextoIoc.AcessosGrupoAlmoxarifados.Where(AcessosAlmoxarifados =>
                AcessosAlmoxarifados.CodigoAlmoxarifado == codigoAlmoxarifado).FirstOrDefault();
        }

        public AcessosAlmoxarifado BuscarAlmoxarifadosAcesso(int codigoAlmoxarifado)
        {
            // Likewise filters by warehouse alone, returning whichever user's access row comes
            // first, or null.
            return _contextoIoc.AcessosAlmoxarifados.Where(AcessosAlmoxarifados =>
                AcessosAlmoxarifados.CodigoAlmoxarifado == codigoAlmoxarifado).FirstOrDefault();
        }
    }
}
