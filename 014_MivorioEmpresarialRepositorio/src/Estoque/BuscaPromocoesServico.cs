/*
 * Reads and writes promotion data through the shared database context. It covers promotions that
 * have not yet ended, and promotion records tied to an external API material code per branch,
 * which are looked up, inserted or updated.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas.Estoque;

namespace Mivorio.Empresarial.Repositorio.Estoque
{
    public class BuscaPromocoesServico
    {
        private readonly BancoContextoBase _contexto;

        public BuscaPromocoesServico(BancoContextoBase contexto)
        {
            _contexto = contexto;
        }

        public List<MaterialPromocao> BuscarMateriaisPromocao()
        {
            // Only the end date is compared with local time, so promotions that have not started
            // yet are included too. The query runs when ToList materialises it.
            var promocoes = from materiaisPromocao in _contexto.MateriaisPromocoes
                where materiaisPromocao.DataFim >= DateTime.Now
                select materiaisPromocao;

            return promocoes.ToList();
        }

        /// <summary>
        /// Rows flagged as Excluido are skipped. The result is the default (null for a class) when
        /// no remaining row matches the branch, API material code and promotion id.
        /// </summary>
        public MaterialPromocaoApi BuscarMateriaisPromocaoIntegracaoApi(long codigoMaterialApi, int codigoIdMaterialPromocao, int codigoFilial) =>
            _contexto.MateriaisPromocoesApi
                .Where(promocoes => promocoes.CodigoFilial == codigoFilial)
                .Where(promocoes => promocoes.CodigoMaterialApi == codigoMaterialApi)
                .Where(promocoes => promocoes.CodigoIdMateriaisPromocao == codigoIdMaterialPromocao)
                .Where(promocoes => promocoes.Excluido == false)
                .FirstOrDefault();
        
        public void InserirPromocaoIntegracaoApi(MaterialPromocaoApi entidade) => _contexto.Inserir(entidade);

        public void AtualizarPromocaoIntegracaoApi(MaterialPromocaoApi entidade) => _contexto.Atualizar(entidade);
    }
}
