/*
 * Sends brand records from the database to the e-commerce store through the repository and API
 * inherited from the base class. ExecutarIntegracao chooses where the brands come from: a general
 * brand query, the brands named in logged errors, or both merged by code. IntegrarRegistros then
 * sends each brand to the store and collects per-brand failures in _logsErro instead of stopping.
 * It writes back the brands the API returned. Each run ends with FinalizarOperacao, and it reports
 * success only when no error was gathered.
 */
using Mivorio.Ecommerce;
using Mivorio.Ecommerce.Entidades;
using Mivorio.Ecommerce.Entidades.EstruturaBase;
using Mivorio.Ecommerce.Excecoes;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Entities.Faturamento.Pedidos;
using Mivorio.Empresarial.Entities.Log;
using Mivorio.Empresarial.IntegracaoEcommerce.Biblioteca;
using Mivorio.Empresarial.IntegracaoEcommerce.ServicosIntegracao.Base;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Mivorio.Empresarial.IntegracaoEcommerce.ServicosIntegracao
{
    public class ServicoMarca : ServicoMarcaBase
    {
        #region [ Construtor ]

        public ServicoMarca(IRepositorioBase repositorioBase, ConfiguracaoPedido configuracaoFilial, int codigoUsuario) : base(repositorioBase, configuracaoFilial, codigoUsuario) { }

        public ServicoMarca(IRepositorioBase repositorioBase, int codigoEmpresa, int codigoFilial, int codigoUsuario) : base(repositorioBase, codigoEmpresa, codigoFilial, codigoUsuario) { }

        #endregion [ Construtor ]

        #region [ Private Methods ]
        
        private void AtualizaMarca(Marca registro)
        {
            _repositorio.Query(RetornarSqlAtualizacaoMarca(registro));
        }

        /// <summary>
        /// Codigo must hold a value, because .Value is read here to key the log to the failing
        /// brand.
        /// </summary>
        private LogErro GerarLog(Marca marca, ExcecaoEcommerce erro)
        {
            return new LogErro
            {
                CodigoRegistro = marca.Codigo.Value,
                CodigoRegistroPai = 0,
                Erro = erro.Erro,
                Retorno = erro.Message,
                TipoServico = _servicoAtual,
                Origem = 0
            };
        }

        private void IntegrarRegistros(List<Marca> marcas)
        {
            List<Marca> marcasIntegradas = new List<Marca>();

            foreach (Marca marca in marcas)
            {
                try
                {
                    // A brand with an external code is updated in the store, and one without is
                    // created. The object the API returns, not the input, is what gets written
                    // back later.
                    marcasIntegradas.Add(marca.CodigoExterno.HasValue ? ApiEcommerce
                                                                            .OperacoesMarca
                                                                            .Alterar(marca)
                                                                      : ApiEcommerce
                                                                            .OperacoesMarca
                                                                            .Cadastrar(marca));
                }
                catch (ExcecaoEcommerce ex)
                {
                    _logsErro.Add(GerarLog(marca, ex));
                }
                catch (Exception ex)
                {
                    // Any other exception is wrapped as Erro.Interno, so every failure reaches
                    // _logsErro in the same shape and the loop moves on to the next brand.
                    _logsErro.Add(GerarLog(marca, new ExcecaoEcommerce(Erro.Interno, ex.Message)));
                }
            }

            // Database updates run only after all API calls and only for brands that succeeded. An
            // exception here is not caught by the per-brand handlers above.
            marcasIntegradas.ForEach(x =>
            {
                AtualizaMarca(x);
            });

            // The count reflects only the brands that succeeded. With 5 brands and 2 failures, it
            // is 3.
            _quantidadeRegistrosIntegrados = marcasIntegradas.Count;
        }

        private List<Marca> PesquisarMarcas()
        {
            return _repositorio.BuscarTodosPorQuery<Marca>(RetornarSqlPesquisaMarcas(null)).ToList();
        }

        private List<Marca> PesquisarMarcasLog()
        {
            var logs = RetornarLogs();

            if (logs.Any())
            {
                // The logs are marked resolved before their brands are retried. A brand that fails
                // again is recorded only in this run's _logsErro.
                _repositorio.Query(Consultas.RetornarSqlAtualizarLogResolvidos(logs.Select(x => x.Codigo).ToList(), _codigoUsuario));

                return _repositorio.BuscarTodosPorQuery<Marca>(RetornarSqlPesquisaMarcas(logs.Select(x => x.CodigoRegistro).ToList())).ToList();
            }

            // With no pending logs there is nothing to retry, so IntegrarRegistros loops over
            // nothing and sets the count to 0.
            return new List<Marca>();
        }

        #endregion [ Private Methods ]       

        #region [ Public Methods ]

        public override bool ExecutarIntegracao(OpcaoIntegracao tipo)
        {
            switch (tipo)
            {
                case OpcaoIntegracao.SemRegistrosLog:
                    IntegrarRegistros(PesquisarMarcas());
                    break;
                case OpcaoIntegracao.ApenasRegistrosLog:
                    IntegrarRegistros(PesquisarMarcasLog());
                    break;
                case OpcaoIntegracao.Completa:
                    // Brands returned by both queries are merged by code, so each brand is sent
                    // to the store at most once in one run.
                    IntegrarRegistros(PesquisarMarcas().Concat(PesquisarMarcasLog()).GroupBy(x => x.Codigo).Select(x => x.First()).ToList());
                    break;
            }

            // This is reached for every option. An unmatched option integrates nothing and still
            // finishes the operation, returning true unless _logsErro already held entries.
            FinalizarOperacao();

            return !_logsErro.Any();
        }

        #endregion [ Public Methods ]
    }
}
