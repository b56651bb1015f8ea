/*
 * Reads and saves pickup locations (LocalRetirada) that belong to a branch (filial), and looks up
 * the cities they point to. The list query flattens each location together with its city's name
 * and state for grid display. The single-location queries return deferred IQueryable results with
 * related data preloaded. Saving decides between insert and update from CodigoId, and turns a
 * unique-constraint failure on the default location into a readable message.
 */
using System.Collections.Generic;
using System.Linq;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas;
using Mivorio.Empresarial.Entities.Filial;
using Mivorio.Empresarial.BD.Tabelas.Administracao.Cadastro;
using Mivorio.Empresarial.BD.Tabelas.Filiais;
using LinqToDB;
using LinqToDB.Data;
using System;
using LocalRetirada = Mivorio.Empresarial.BD.Tabelas.Filiais.LocalRetirada;

namespace Mivorio.Empresarial.Repositorio.Filiais
{
    public class LocalRetiradaRepositorio
    {
        private readonly BancoContextoBase _contexto;

        /// <summary>
        /// Takes the concrete BancoContexto but keeps it as BancoContextoBase, which every query
        /// below uses.
        /// </summary>
        public LocalRetiradaRepositorio(BancoContexto contexto)
        {
            _contexto = contexto;
        }

        public List<LocalRetiradaDataGridView> BuscarTodosLocaisRetiradaPorFilial(int codigoFilial)
        {
            // Because this is an inner join, locations whose city code has no matching Cidade row
            // are left out. The result is materialized at once.
            List<LocalRetiradaDataGridView> query = (from locaisRetirada in _contexto.LocalRetirada
                join cidade in _contexto.Cidades on locaisRetirada.CodigoCidadeRetirada equals cidade.Codigo
                where locaisRetirada.CodigoFilial == codigoFilial
                select new LocalRetiradaDataGridView
                {
                    CodigoItem = locaisRetirada.CodigoItem,
                    CodigoCidadeRetirada = locaisRetirada.CodigoCidadeRetirada,
                    CepRetirada = locaisRetirada.CepRetirada,
                    BairroRetirada = locaisRetirada.BairroRetirada,
                    ComplementoRetirada = locaisRetirada.ComplementoRetirada,
                    EnderecoRetirada = locaisRetirada.EnderecoRetirada,
                    NumeroRetirada = locaisRetirada.NumeroRetirada,
                    NomeCidade = cidade.Nome,
                    UfCidade = cidade.Uf
                }).ToList();

            return query;
        }

        public IQueryable<LocalRetirada> BuscarLocalRetirada(int codigoFilial, int codigoItem)
        {
            // Nothing runs until the caller enumerates the result. LoadWith makes the city come
            // back with each location.
            var query = _contexto.BuscarTodosRegistros<LocalRetirada>(x => x.CodigoFilial == codigoFilial && x.CodigoItem == codigoItem)
                .LoadWith(x => x.Cidade);

            return query;
        }

        public IQueryable<LocalRetirada> BuscarLocalRetiradaEmissaoXml(int codigoFilial, int codigoItem)
        {
            // Preloads the chain city → Estados → EnderecosPaises, which the plain lookup above
            // does not load.
            var query = _contexto.BuscarTodosRegistros<LocalRetirada>(x => x.CodigoFilial == codigoFilial && x.CodigoItem == codigoItem)
                .LoadWith(x => x.Cidade).ThenLoad(c => c.Estados).ThenLoad(e=> e.EnderecosPaises);

            return query;
        }

        /// <summary>
        /// Buscar cidade somente pelo código
        /// </summary>
        public Cidade BuscarCidade(int codigoCidade)
        {
            // Returns null when no city has this code.
            return _contexto.Cidades.Where(cidade => cidade.Codigo == codigoCidade).FirstOrDefault();
        }

        public Cidade BuscarCidadePorNome(string nomeCidade, string ufCidade)
        {
            // Both name and UF must match exactly. If several rows match, only the first is
            // returned.
            return _contexto.Cidades.Where(cidade => cidade.Nome == nomeCidade && cidade.Uf == ufCidade).FirstOrDefault();
        }

        public Int64 InserirAtualizarLocalRetirada(LocalRetirada dados)
        {
            try
            {
                // A CodigoId of 0 marks a new record. InserirERetornarId returns the generated id,
                // while an update returns the existing id unchanged.
                if (dados.CodigoId == 0)
                {
                    return _contexto.InserirERetornarId(dados);
                }

                _contexto.Atualizar(dados);
                return dados.CodigoId;
            }
            catch (Exception exception)
            {
                // The constraint is recognized only by its name in the message text. The new
                // exception does not carry the original one, and every other error is rethrown
                // with its stack trace intact.
                if (exception.Message.Contains("UQ_X_LOCAL_RETIRADA_PADRAO"))
                {
                    throw new Exception("Já existe um local de retirada padrão definido.");
                }

                throw;
            }
        }

        public LocalRetirada BuscarLocalRetiradaPadraoFilial(int codigoFilial)
        {
            // Returns the first location of the branch flagged as default, or null if none is
            // flagged.
            return (from localRetirada in _contexto.LocalRetirada where localRetirada.CodigoFilial == codigoFilial && localRetirada.LocalRetiradaPadrao == true select localRetirada).FirstOrDefault();
        }
    }
}
