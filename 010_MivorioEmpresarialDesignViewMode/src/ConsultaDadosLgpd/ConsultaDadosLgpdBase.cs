/*
 * Base screen for LGPD personal-data lookups. RetornoEntidade finds an entity by CPF/CNPJ and
 * turns the entity and its related records into grid rows, using reflection over Display, Column,
 * Table and Required attributes to label each property, mark it mandatory and tie it to a table
 * column. Subclasses pass selected rows to ExecutarProcessoValidacoes together with up to three
 * row actions, such as AnonimizacaoDados or ExclucaoDados. These actions are stored in fields that
 * the confirmation dialogs read, so they must be set before a dialog method runs. Rows with a
 * mandatory field first go through a check for a linked fiscal document, and each successful
 * anonymization or deletion writes a Historico record.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using Caliburn.Micro;
using LinqToDB.Mapping;
using Ninject;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas;
using Mivorio.Empresarial.BD.Tabelas.LGPD;
using Mivorio.Empresarial.BD.Tabelas.LGPD.Enum;
using Mivorio.Empresarial.Design.Tecnologia;
using Mivorio.Empresarial.Design.Tecnologia.Enums;
using Mivorio.Empresarial.Design.ViewModels.Padrao;
using Mivorio.Empresarial.Negocios;
using Mivorio.Empresarial.Negocios.Cadastros;
using Mivorio.Empresarial.Negocios.LGPD;
using Mivorio.Empresarial.Utilitarios;
using ToastNotifications.Messages;

namespace Mivorio.Empresarial.Design.ViewModels.ConsultaDadosLgpd
{
    public class ConsultaDadosLgpdBase : Screen
    {
        #region [ Atributos ]

        /// <summary>
        /// Bound opacity of the view; DefinirProcesso drops it to 0.4 while a processing dialog is
        /// open.
        /// </summary>
        private decimal _opacidade = 1;

        #endregion

        #region [ Serviços ]
        protected readonly BuscarDadosLgpdServico _buscarDadosLgpdServico;
        protected readonly BuscaEntidadeServico _buscarEntidadeServico;
        #endregion
        public decimal Opacidade
        {
            get => _opacidade;
            set
            {
                _opacidade = value;
                NotifyOfPropertyChange(() => Opacidade);
            }
        }
        /// <summary>
        /// Each service gets the BancoContexto that the Ninject kernel resolves at construction
        /// time.
        /// </summary>
        public ConsultaDadosLgpdBase()
        {
            _buscarDadosLgpdServico = new BuscarDadosLgpdServico(Negocios.IoC.Kernel.Get<BancoContexto>());
            _buscarEntidadeServico = new BuscaEntidadeServico(Negocios.IoC.Kernel.Get<BancoContexto>());
        }

        #region [ Métodos ]
        /// <summary>
        /// Método para retornar os nomes dos terceiros em para exibir no GRID.
        /// </summary>
        /// <param name="terceiros">Lista de terceiros</param>
        /// <returns>String de nomes separado por /</returns>
        private string RetornarNomesTerceiros(List<Entidade> terceiros)
        {
            // Names are joined with a trailing separator, e.g. two third parties "A" and "B" give
            // "A / B / ", and an empty list gives "".
            var nomes = "";

            terceiros.ForEach(x =>
            {
                nomes += x.NomeFantasia + " / ";
            });
            return nomes;
        }

        /// <summary>
        /// Método para buscar coluna que está na propriedade da entidade
        /// </summary>
        /// <typeparam name="T">Entidade</typeparam>
        /// <param name="propriedade">Atributo que irá procurar a coluna</param>
        /// <returns>String com nome da coluna</returns>
        private string RetornarNomeColunaTabela<T>(string propriedade)
        {
            // Only the property's first custom attribute is inspected: the column name is returned
            // only when that attribute is a linq2db ColumnAttribute, otherwise null.
            if (typeof(T).GetProperty(propriedade).GetCustomAttributes(false)[0].GetType().Name ==
                "ColumnAttribute")
                return typeof(T).GetProperty(propriedade).GetCustomAttributes(false).Cast<ColumnAttribute>()
                    .FirstOrDefault().Name;
            return null;
        }

        /// <summary>
        /// Método para buscar nome da tabela na entidade
        /// </summary>
        /// <typeparam name="T">Entidade</typeparam>
        /// <returns>String com nome da tabela</returns>
        private string RetornarNomeTabela<T>()
        {
            // Yields the TableAttribute name, or null when the type carries no attributes.
            return typeof(T).GetCustomAttributes(false).Cast<TableAttribute>().FirstOrDefault()?.Name;
        }

        /// <summary>
        /// Método para verificar o tipo da propriedade da entidade.
        /// </summary>
        /// <param name="dado">System.Type da propriedade</param>
        /// <returns>TipoDadoLgpd</returns>
        private TipoDadoLgpd VerificarTipoDado(Type dado)
        {
            // Maps the runtime type of a property value; a null type (from a null value) gives
            // Nulo, and any other type, such as bool, falls back to Texto.
            if (dado == typeof(int)) return TipoDadoLgpd.Inteiro;
            if (dado == typeof(string)) return TipoDadoLgpd.Texto;
            if (dado == typeof(DateTime)) return TipoDadoLgpd.Data;
            if (dado == typeof(decimal)) return TipoDadoLgpd.Decimal;
            if (dado == null) return TipoDadoLgpd.Nulo;

            return TipoDadoLgpd.Texto;
        }

        /// <summary>
        /// Método para buscar campos que existe na tabela de LGPD
        /// </summary>
        /// <typeparam name="T">Entidade</typeparam>
        /// <returns>List<Table, Coluna, Descrição, PossuiRequired></returns>
        private List<Tuple<string, string, string, bool>> RetornarCampos<T>()
        {
            // Each tuple is (table, column, display label, required); properties without a
            // DisplayAttribute are skipped, so only annotated properties can become grid rows.
            var campos = new List<Tuple<string, string, string, bool>>();

            foreach (var propriedade in typeof(T).GetProperties())
                if (propriedade.CustomAttributes.Any(x => x.AttributeType.Name == "DisplayAttribute"))
                {
                    // The label is the first named argument of the DisplayAttribute, and the field
                    // counts as required only when RequiredAttribute is the last attribute
                    // declared on the property.
                    campos.Add(Tuple.Create(RetornarNomeTabela<T>(), RetornarNomeColunaTabela<T>(propriedade.Name),
                        propriedade.CustomAttributes.First(x => x.AttributeType.Name == "DisplayAttribute")
                            .NamedArguments.First().TypedValue.Value.ToString(),
                        propriedade.CustomAttributes.Last().AttributeType.Name == "RequiredAttribute"));
                }

            return campos;
        }

        /// <summary>
        /// Método para fomatar o objeto de acordo com seu tipo, para exibir na GRID.
        /// </summary>
        /// <param name="campo">Nome da propriedade</param>
        /// <param name="dado">Valor do atributo</param>
        /// <returns>String dos dados formatados</returns>
        private string FormatarDados(string campo, Object dado)
        {
            // Properties whose name contains "Cidade" hold a city code: a nonzero code is replaced
            // by the city name from the entity service, while zero falls through to the int rule
            // and shows as empty.
            if (dado != null && campo.Contains("Cidade") && (int)dado != 0)
                return _buscarEntidadeServico.BuscarCidadeEntidade((int)dado).Nome;
            // A date of 01/01/1900 is shown as empty text, as are int and decimal zeros below; a
            // null value also becomes "".
            if (dado is DateTime)
                return ((DateTime)dado).ToString("dd/MM/yyyy") == "01/01/1900"
                    ? ""
                    : ((DateTime)dado).ToString("dd/MM/yyyy");
            if (dado is int) return (int)dado != 0 ? dado.ToString() : "";
            if (dado is decimal) return (decimal)dado != 0 ? dado.ToString() : "";
            if (dado != null) return dado.ToString();
            return "";
        }

        /// <summary>
        /// Método para montar a gest com os dados
        /// </summary>
        /// <typeparam name="T">Entidade</typeparam>
        /// <param name="entidade">Entidade</param>
        /// <param name="codigoEntidade">Codigo entidade</param>
        /// <returns>Lista com DadosGridEntidade</returns>
        private List<DadosGridEntidade> MontarGridTela<T>(T entidade, int codigoEntidade)
        {
            var dadosGrid = new List<DadosGridEntidade>();

            // A null related record, such as when a lookup finds nothing, adds no rows.
            if (entidade == null) return dadosGrid;
            var campos = RetornarCampos<T>();

            // Properties are read from the runtime type and matched to the LGPD fields by column
            // name; each property that matches a field yields one row.
            entidade.GetType().GetProperties().ToList().ForEach(x =>
            {
                var campo = campos.Where(y => y.Item2 == RetornarNomeColunaTabela<T>(x.Name))
                    .FirstOrDefault();
                if (campo != null)
                {
                    // Third parties linked to this entity for this column are fetched per row,
                    // giving both the stored list and the joined names shown in Terceiros.
                    var entidadeVinculados =
                        _buscarDadosLgpdServico.BuscarEntidadeVinculadosTerceiro(codigoEntidade, campo.Item2);
                    dadosGrid.Add(new DadosGridEntidade
                    {
                        CodigoEntidade = codigoEntidade,
                        Dado = campo.Item3,
                        Tipo = campo.Item4 ? "Obrigatório" : "Não Obrigatório",
                        Detalhe = FormatarDados(x.Name, x.GetValue(entidade, null)),
                        Obrigatorio = campo.Item4,
                        EntidadeTerceiros = entidadeVinculados,
                        Terceiros = RetornarNomesTerceiros(entidadeVinculados),
                        CampoTabela = campo.Item2,
                        Tabela = campo.Item1,
                        TipoDado = VerificarTipoDado(x.GetValue(entidade, null)?.GetType())
                    });
                }
            });

            return dadosGrid;
        }

        /// <summary>
        /// Método para tratar mensagem caixa de diálogo
        /// </summary>
        /// <param name="dadosGridEntidades">Entidade a ser tratada</param>
        /// <param name="mensagemValidacao">Mensagem validação entidade</param>
        private void Condicoes(List<DadosGridEntidade> dadosGridEntidades, string mensagemValidacao)
        {
            // On Sim, non-required rows run the primary action when one was supplied; required
            // rows, and every row when no primary action exists, run the secondary action.
            // Choosing Não does nothing.
            if (AbrirCaixaMensagemCondicoes(mensagemValidacao) == CaixaMensagemResposta.Sim)
            {
                dadosGridEntidades.ForEach(x =>
                {
                    if (x.Obrigatorio == false && _funcaoPrimaria != null) _funcaoPrimaria(x);
                    else _funcaoSecundaria(x);
                });
                Notificador.ObterInstancia.ShowSuccess("Processo realizado com Sucesso!");
            }
        }

        private void CondicoesPersonalizadas(List<DadosGridEntidade> dadosGridEntidades, string mensagemValidacao,
            string[] botoes)
        {
            // botoes must hold at least three labels. Primary and secondary apply the matching
            // action to every row and show a success toast; tertiary runs its action only when one
            // was supplied, without a toast.
            switch (AbrirCaixaMensagemPersonalizadoCondicoes(mensagemValidacao, botoes))
            {
                case CaixaMensagemTresBotoesResposta.Primario:
                    dadosGridEntidades.ForEach(x =>
                    {
                        _funcaoPrimaria(x);
                    });
                    Notificador.ObterInstancia.ShowSuccess("Processo realizado com Sucesso!");
                    break;
                case CaixaMensagemTresBotoesResposta.Secundario:
                    dadosGridEntidades.ForEach(x =>
                    {
                        _funcaoSecundaria(x);
                    });
                    Notificador.ObterInstancia.ShowSuccess("Processo realizado com Sucesso!");
                    break;
                case CaixaMensagemTresBotoesResposta.Terciario:
                    if (_funcaoTerciaria != null)
                    {
                        dadosGridEntidades.ForEach(x =>
                        {
                            _funcaoTerciaria(x);
                        });
                    }
                    break;
            }
        }
        
        private CaixaMensagemResposta AbrirCaixaMensagemCondicoes(string mensagem)
        {
            // Modal Sim/Não dialog; ShowDialog blocks until it closes, after which Resposta holds
            // the user's choice.
            var caixaMensagem = new CaixaMensagemViewModel(500, 200, mensagem, 14, "Sim", "Não", Visibility.Visible, Visibility.Visible);
            new WindowManager().ShowDialog(caixaMensagem);

            return caixaMensagem.Resposta;
        }

        private CaixaMensagemTresBotoesResposta AbrirCaixaMensagemPersonalizadoCondicoes(string mensagem,
            string[] botoes)
        {
            var caixaMensagem = new CaixaMensagemTresBotoesViewModel(500, 200, mensagem, 14, botoes[0], botoes[1],
                botoes[2]);
            new WindowManager().ShowDialog(caixaMensagem);

            return caixaMensagem.Resposta;
        }

        private void AbrirCaixaMensagem(string mensagem)
        {
            // Warnings appear as toasts, not as a modal dialog.
            Notificador.ObterInstancia.ShowWarning(mensagem);
        }
        #endregion
        protected void DefinirProcesso(Action processo, string mensagem = "")
        {
            var processar = new ProcessamentoViewModel(mensagem, "carregar.png");

            processar.DefinirProcesso(processo);
            // The action is handed to the processing dialog; the screen stays dimmed at 0.4 until
            // the modal ShowDialog returns, then opacity goes back to 1.
            Opacidade = (decimal)0.4;
            new WindowManager().ShowDialog(processar);
            Opacidade = 1;
        }
        protected List<DadosGridEntidade> RetornoEntidade(string cpfCnpj)
        {
            var dadosGrid = new List<DadosGridEntidade>();
            // Blank or whitespace-only input shows an information toast and returns an empty list
            // without querying.
            cpfCnpj = cpfCnpj?.Trim();
            if (cpfCnpj == null || cpfCnpj == string.Empty)
            {
                Notificador.ObterInstancia.ShowInformation("Preencha o campo CPF para consultar.");
                return dadosGrid;
            }

            // Formatting is stripped from the CPF/CNPJ before the lookup.
            var entidade =
                _buscarEntidadeServico.BuscarEntidadePorCpfCnpj(UtilitarioTexto.RemoverFormatacaoCnpjCpf(cpfCnpj));
            
            if (entidade == null)
            {
                // The not-found warning is raised through the application dispatcher so it runs on
                // the UI thread.
                Application.Current.Dispatcher.Invoke(() =>
                {
                    Notificador.ObterInstancia.ShowWarning("Entidade não encontrada!");
                });
                return dadosGrid;
            }

            // Rows come from the entity itself and then from the records returned by the four
            // related lookups for the same code, all tagged with the entity's code; a lookup
            // returning null contributes nothing.
            dadosGrid.AddRange(MontarGridTela(entidade, entidade.Codigo));
            dadosGrid.AddRange(MontarGridTela(_buscarEntidadeServico.BuscarEntidadeFuncionariosSalarios(entidade.Codigo), entidade.Codigo));
            dadosGrid.AddRange(MontarGridTela(_buscarEntidadeServico.BuscarAnaliseCreditoConta(entidade.Codigo), entidade.Codigo));
            dadosGrid.AddRange(MontarGridTela(_buscarEntidadeServico.BuscarDependentesEntidade(entidade.Codigo), entidade.Codigo));
            dadosGrid.AddRange(MontarGridTela(_buscarEntidadeServico.BuscarEnderecoEntregarEntidade(entidade.Codigo), entidade.Codigo));
            return dadosGrid;
        }

        protected Historico PopularHistorico(int codigoEntidade, string detalhes, string evento)
        {
            // Data uses local time from DateTime.Now.
            return new Historico()
            {
                CodigoEntidade = codigoEntidade,
                Data = DateTime.Now,
                Detalhes = detalhes,
                Evento = evento
            };
        }

        protected List<Historico> RetornarHistorico(int codigoEntidade)
        {
            return _buscarDadosLgpdServico.BuscarHistorico(codigoEntidade);
        }

        protected void AnonimizacaoDados(DadosGridEntidade dadosGridEntidade)
        {
            // If the service reports failure, nothing else happens: no inactivation and no history
            // entry.
            if (!_buscarDadosLgpdServico.AnonimizarDadoLgpd(dadosGridEntidade)) return;
            // Anonymizing a required field also marks the whole entity inactive, once the
            // anonymization succeeded.
            if (dadosGridEntidade.Obrigatorio)
            {
                _buscarEntidadeServico.AtualizarEntidadeParaInativo(dadosGridEntidade.CodigoEntidade);
            }
            // The history text names the field's label, and the event text comes from the
            // Anonimizar enum description.
            _buscarDadosLgpdServico.InserirHistorico(PopularHistorico(dadosGridEntidade.CodigoEntidade, $"O dado {dadosGridEntidade.Dado} foi anonimizado.", UtilitarioEnumerador.BuscarDescricaoEnumerador(Eventos.Anonimizar)));
        }

        protected void ExclucaoDados(DadosGridEntidade dadosGridEntidade)
        {
            // Required fields are never deleted here; they are anonymized instead, which also
            // inactivates the entity.
            if (dadosGridEntidade.Obrigatorio)
            {
                AnonimizarClickExcluir(dadosGridEntidade);
            }
            else
            {
                // The history entry is written right after the deletion call, with no success
                // check in this method.
                _buscarDadosLgpdServico.ExcluirDadoLgpd(dadosGridEntidade);
                _buscarDadosLgpdServico.InserirHistorico(PopularHistorico(dadosGridEntidade.CodigoEntidade,
                    $"O dado {dadosGridEntidade.Dado} foi excluido.",UtilitarioEnumerador.BuscarDescricaoEnumerador( Eventos.Excluir)));
            }
        }

        protected void AnonimizarClickExcluir(DadosGridEntidade dadosGridEntidade)
        {
            // As in AnonimizacaoDados, inactivation and history run only when the anonymization
            // reports success.
            if (_buscarDadosLgpdServico.AnonimizarDadoLgpd(dadosGridEntidade))
            {
                _buscarEntidadeServico.AtualizarEntidadeParaInativo(dadosGridEntidade.CodigoEntidade);
                // Anonymizing a required field in place of deletion is still logged as an
                // exclusion with the Excluir event.
                _buscarDadosLgpdServico.InserirHistorico(PopularHistorico(dadosGridEntidade.CodigoEntidade,
                    $"O dado {dadosGridEntidade.Dado} foi excluido.", UtilitarioEnumerador.BuscarDescricaoEnumerador( Eventos.Excluir)));
            }
        }

        /// <summary>
        /// Row actions for the current operation, overwritten on each ExecutarProcessoValidacoes
        /// call and read by Condicoes and CondicoesPersonalizadas; the tertiary one may be null.
        /// </summary>
        private Action<DadosGridEntidade> _funcaoPrimaria;
        private Action<DadosGridEntidade> _funcaoSecundaria;
        private Action<DadosGridEntidade> _funcaoTerciaria;
        protected void ExecutarProcessoValidacoes(List<DadosGridEntidade> dadosGridEntidades,
            string mensagemValidacao, string mensagemRestricao,
            Action<DadosGridEntidade> funcaoPrimaria, Action<DadosGridEntidade> funcaoSecundaria, Action<DadosGridEntidade> funcaoTerciaria,
            bool condicoesPersonalizadas, string[] botoes = null)
        {
            try
            {
                // Actions are stored before the empty-selection check so the dialog helpers always
                // see this call's actions.
                _funcaoPrimaria = funcaoPrimaria;
                _funcaoSecundaria = funcaoSecundaria;
                _funcaoTerciaria = funcaoTerciaria;
                // An empty selection shows an information toast and stops before any dialog or
                // service call.
                if (dadosGridEntidades.Count <= 0)
                {
                    Notificador.ObterInstancia.ShowInformation("É necessário selecionar um dado!");
                    return;
                }

                // If any selected row is required, the fiscal-document check in ValidarResposta
                // decides first; otherwise the chosen dialog opens directly.
                if (dadosGridEntidades.Where(x => x.Obrigatorio == true).ToList().Count >
                    0)
                {
                    ValidarResposta(dadosGridEntidades, mensagemValidacao, mensagemRestricao, condicoesPersonalizadas,
                        botoes);
                }
                else if (condicoesPersonalizadas)
                    CondicoesPersonalizadas(dadosGridEntidades, mensagemValidacao, botoes);
                else
                    Condicoes(dadosGridEntidades, mensagemValidacao);
            }
            catch (Exception ex)
            {
                // Any exception from the dialogs, services or row actions ends the whole operation
                // with an error toast carrying the exception message.
                Notificador.ObterInstancia.ShowError("Erro ao realizar o processo! " + ex.Message);
            }
        }

        private void ValidarResposta(List<DadosGridEntidade> dadosGridEntidade, string mensagemValidacao, string mensagemRejeicao,
            bool condicaoPersonalizada,
            string[] botoes)
        {
            // The check uses only the entity code of the first row. If that entity has a linked
            // fiscal document, the rejection message is shown as a warning and no row action runs;
            // otherwise the same dialog path as non-required selections follows.
            if (!_buscarDadosLgpdServico.VerificarEntidadePossuiDocumentoFiscalVinculado(dadosGridEntidade
                    .FirstOrDefault()
                    .CodigoEntidade))
            {
                if (condicaoPersonalizada)
                    CondicoesPersonalizadas(dadosGridEntidade, mensagemValidacao, botoes);
                else
                    Condicoes(dadosGridEntidade, mensagemValidacao);
            }
            else
            {
                AbrirCaixaMensagem(mensagemRejeicao);
            }
        }

        /// <summary>
        /// Thin wrappers over the LGPD service for linking and unlinking a third party to one field
        /// of an entity.
        /// </summary>
        protected void AdicionarLgpdTerceiros(int codigoEntidade, int codigoTerceiro, string campo)
        {
            _buscarDadosLgpdServico.IncluirLgpdTerceiros(codigoEntidade, codigoTerceiro, campo);
        }

        protected void ExcluirLgpdTerceiros(int codigoEntidade, int codigoTerceiro, string campo)
        {
            _buscarDadosLgpdServico.ExcluirLgpdTerceiros(codigoEntidade, codigoTerceiro, campo);
        }

        /// <summary>
        /// Returns the third parties linked to the entity, as read by the LGPD service.
        /// </summary>
        protected List<Entidade> BuscarTerceiroVinculado(int codigoEntidade)
        {
            return _buscarDadosLgpdServico.BuscarBuscarTerceiroVinculado(codigoEntidade);
        }
    }
}
