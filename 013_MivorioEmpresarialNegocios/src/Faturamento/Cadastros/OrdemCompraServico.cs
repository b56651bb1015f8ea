/*
 * Runs the department approval of a purchase order in a Windows Forms setting. It checks the
 * user's group, the department balance and the user's own limit, writes one authorization row per
 * approving group, and confirms the order once enough groups have signed.
 * AutorizarOrdemCompraComControleSaldoDepartamento is the entry point: it runs the validators in
 * order, then ValidarGravarNovaAutorizacaoDepartamentoOrcamCompra to write the row, then
 * AutorizarOrdemCompra to decide on confirmation. A failing check shows a MessageBox and returns
 * false, so the caller only gets the boolean. Users flagged
 * BoolAutorizaOrdemCompraAcimaLimiteDepartamento skip the checks and confirm the order on their
 * own.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas;
using Mivorio.Empresarial.BD.Tabelas.Compras;
using Mivorio.Empresarial.BD.Tabelas.Faturamento.Cadastro;
using Mivorio.Empresarial.BD.Tabelas.GerenciadorEmpresa;
using Mivorio.Empresarial.Negocios.Compras;
using Mivorio.Empresarial.Repositorio.ConfiguracoesEmpresa;
using Mivorio.Empresarial.Repositorio.Faturamentos.Cadastros;
using Mivorio.Empresarial.Utilitarios.Enums.Faturamento;

namespace Mivorio.Empresarial.Negocios.Faturamento.Cadastros
{
    public class OrdemCompraServico
    {
        private readonly BuscarOrdemCompraServico _buscarOrdemCompraServico;
        private readonly DepartamentoServico _departamentoServico;
        private readonly CompraConfiguracaoServico _compraConfiguracaoServico;
        private readonly BuscarUsuarioServico _buscarUsuarioServico;
        private readonly int _codigoUsuario;
        private readonly int _codigoFilial;
        private readonly int _codigoEmpresa;
        /// <summary>
        /// Only switches the message wording between "Nota de Empenho" and "Ordem de Compra".
        /// </summary>
        private readonly bool _isOrgaoPublico;

        public OrdemCompraServico(BancoContextoBase contexto, int codigoUsuario, int codigoFilial, int codigoEmpresa)
        {
            _codigoUsuario = codigoUsuario;
            _codigoFilial = codigoFilial;
            _codigoEmpresa = codigoEmpresa;
            _buscarOrdemCompraServico = new BuscarOrdemCompraServico(contexto);
            _departamentoServico = new DepartamentoServico(contexto, _codigoUsuario, _codigoFilial, _codigoEmpresa);
            _compraConfiguracaoServico = new CompraConfiguracaoServico(contexto, _codigoUsuario, _codigoFilial, _codigoEmpresa);
            _buscarUsuarioServico = new BuscarUsuarioServico(contexto);
            // Read from the first Empresa record returned, not from the one matching
            // codigoEmpresa.
            _isOrgaoPublico= contexto.BuscarTodosRegistros<Empresa>().FirstOrDefault().RamoAtividade == Mivorio.Empresarial.Entities.Empresa.Enum.RamoAtividade.OrgaoPublico;
        }

        /// <summary>
        /// A department code of 0 or below returns false with no message. For an unflagged user the
        /// group, department balance and user limit are checked in that order, and the first
        /// failure stops the run, so later checks and their messages are skipped.
        /// </summary>
        public bool AutorizarOrdemCompraComControleSaldoDepartamento(Usuario configuracoesUsuario, int codigoOrdemCompra, int codigoDepartamento, decimal valorTotal)
        {
            if (codigoDepartamento > 0)
            {
                if (!configuracoesUsuario.BoolAutorizaOrdemCompraAcimaLimiteDepartamento)
                {
                    if (!ValidarPermissaoGrupo(configuracoesUsuario.CodigoGrupo))
                        return false;

                    if (!ValidarValorSaldoDepartamentoOrdemCompra(codigoDepartamento, valorTotal))
                        return false;

                    if (!ValidarValorSaldoUsuarioOrdemCompra(configuracoesUsuario, valorTotal))
                        return false;
                }

                // Runs for flagged and unflagged users alike. The row must be stored before
                // AutorizarOrdemCompra counts rows, or the last approving group would not be
                // counted.
                if (!ValidarGravarNovaAutorizacaoDepartamentoOrcamCompra(codigoOrdemCompra, configuracoesUsuario, configuracoesUsuario.BoolAutorizaOrdemCompraAcimaLimiteDepartamento))
                    return false;

                AutorizarOrdemCompra(configuracoesUsuario.Codigo, codigoOrdemCompra, configuracoesUsuario.BoolAutorizaOrdemCompraAcimaLimiteDepartamento);

                return true;
            }

            return false;
        }

        #region Funções Private
        /// <summary>
        /// The sequence number is the count of existing rows plus one: with two rows stored, the
        /// new row gets 3. Any exception while building, inserting or reading back yields null,
        /// which the caller treats as a failed write.
        /// </summary>
        public OrdemCompraPermissaoDepartamento InserirNovoRegistroPermissaoDepartamento(int codigoOrdemCompra, int codigoUsuarioAutorizou, int codigoGrupo)
        {
            try
            {
                var model = NovaPermissaoDepartamento(codigoOrdemCompra,
                                                      codigoUsuarioAutorizou,
                                                      BuscarListaRegistrosPermissaoDepartamento(codigoOrdemCompra).Count,
                                                      codigoGrupo);
                _buscarOrdemCompraServico.InserirNovoRegistro(model);

                // Reads the row back by order, user, company and branch, so the caller gets the
                // stored record.
                return _buscarOrdemCompraServico.BuscarPermissaoDepartamentoOrdemCompra(codigoOrdemCompra, codigoUsuarioAutorizou, _codigoEmpresa, _codigoFilial);
            }
            catch
            {
                return null;
            }
        }

        public List<OrdemCompraPermissaoDepartamento> BuscarListaRegistrosPermissaoDepartamento(int codigoOrdemCompra)
        {
            return _buscarOrdemCompraServico.BuscarListaRegistrosPermissaoDepartamento(codigoOrdemCompra, _codigoEmpresa, _codigoFilial);
        }

        /// <summary>
        /// Confirms the order when the number of authorization rows equals the number of groups
        /// with permission, or when the user is flagged. Example: three permitted groups and three
        /// rows confirm the order, while two rows leave it unchanged. Confirmation sets status
        /// Confirmado, the authorizing user and the current time, then saves.
        /// </summary>
        private void AutorizarOrdemCompra(int codigoUsuario, int codigoOrdemCompra, bool autorizaOrdemCompraAcimaLimiteDepartamento)
        {
            var listaPermisssaoGrupo = _compraConfiguracaoServico.BuscarListaPermissaoGrupo(_compraConfiguracaoServico.BuscarConfiguracaoCompras().CodigoConfiguracao);
            var listaDepartamentosAutorizacao = BuscarListaRegistrosPermissaoDepartamento(codigoOrdemCompra);

            if (listaPermisssaoGrupo.Count == listaDepartamentosAutorizacao.Count || autorizaOrdemCompraAcimaLimiteDepartamento)
            {
                // Loads every order and filters in memory; an unknown code leaves nothing to
                // update.
                var ordemCompraBase = _buscarOrdemCompraServico.BuscarTodasOrdensCompras().FirstOrDefault(x => x.CodigoOrdemCompra == codigoOrdemCompra);

                if (ordemCompraBase != null)
                {
                    ordemCompraBase.CodigoStatus= EStatusLancamento.Confirmado;
                    ordemCompraBase.CodigoUsuarioAutorizou = codigoUsuario;
                    ordemCompraBase.DataAutorizacao = DateTime.Now;
                    _buscarOrdemCompraServico.AtualizarRegistro(ordemCompraBase);
                }
            }
        }

        /// <summary>
        /// Rejects an unflagged user who already has a row on this order, then an unflagged user
        /// whose group is not among those still awaiting approval. Otherwise it writes a new row
        /// and returns true, or shows a message and returns false when the write returns null.
        /// </summary>
        private bool ValidarGravarNovaAutorizacaoDepartamentoOrcamCompra(int codigoOrdemCompra, Usuario configuracoesUsuario, bool autorizaOrdemCompraAcimaLimiteDepartamento)
        {
            var sb = new StringBuilder();
            var listaPermisssaoGrupo = _compraConfiguracaoServico.BuscarListaPermissaoGrupo(_compraConfiguracaoServico.BuscarConfiguracaoCompras().CodigoConfiguracao);
            var listaDepartamentosAutorizacao = BuscarListaRegistrosPermissaoDepartamento(codigoOrdemCompra);
            // The groups that already have a row are removed from listaPermisssaoGrupo itself, so
            // both names now hold only the remaining groups.
            var listaGruposNaoAutorizados = RetornarGruposNaoAturizadosOrdemCompra(listaDepartamentosAutorizacao, listaPermisssaoGrupo, codigoOrdemCompra);

            if (!autorizaOrdemCompraAcimaLimiteDepartamento && listaDepartamentosAutorizacao.Any(x => x.CodigoUsuarioAutorizacao == configuracoesUsuario.Codigo))
            {
                sb.AppendLine("Autorização pelo usuário: " + configuracoesUsuario.NomeUsuario + " já concedida.");
            }
            else if (!autorizaOrdemCompraAcimaLimiteDepartamento && !listaGruposNaoAutorizados.Any(x => x.CodigoGrupo == configuracoesUsuario.CodigoGrupo))
            {
                sb.AppendLine("Usuário: " + configuracoesUsuario.NomeUsuario + " não possui um grupo válido para autorizar.");
            }
            else //OK
            {
                if ((autorizaOrdemCompraAcimaLimiteDepartamento || listaGruposNaoAutorizados.Count > 0)
                    && InserirNovoRegistroPermissaoDepartamento(codigoOrdemCompra, configuracoesUsuario.Codigo, Convert.ToInt32(configuracoesUsuario.CodigoGrupo)) == null)
                {
                    MessageBox.Show("Não foi possível gravar a autorização.", "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return false;
                }

                return true;
            }

            MessageBox.Show(sb.ToString(), "", MessageBoxButtons.OK, MessageBoxIcon.Information);

            return false;
        }

        /// <summary>
        /// For each authorization row, removes the first configured group with the same code, then
        /// returns the same list instance it was given, so the argument is changed in place. The
        /// break right after Remove leaves the inner loop before the enumerator advances over the
        /// changed list. Example: groups 1, 2, 3 with two rows for group 2 leave 1 and 3.
        /// </summary>
        private List<ConfiguracaoCompraPermissaoGrupo> RetornarGruposNaoAturizadosOrdemCompra(List<OrdemCompraPermissaoDepartamento> listaOrdemCompraPermissaoDepartamento, List<ConfiguracaoCompraPermissaoGrupo> listaConfiguracaoCompraPermissaoGrupo, int codigoOrdemCompra)
        {
            var retorno = listaConfiguracaoCompraPermissaoGrupo;

            foreach (var item in listaOrdemCompraPermissaoDepartamento)
            {
                foreach (var i in listaConfiguracaoCompraPermissaoGrupo)
                {
                    if (item.CodigoGrupoAutorizacao == i.CodigoGrupo)
                    {
                        retorno.Remove(i);
                        break;
                    }
                }
            }

            return retorno;
        }

        private bool ValidarValorSaldoDepartamentoOrdemCompra(int codigoDepartamento, decimal valorTotalOrdemCompra)
        {
            var departamentoSaldo = _departamentoServico.BuscarDepartamentoSaldoDisponivelPorId(codigoDepartamento);

            // Equality passes: with 500.00 available, an order of 500.00 is accepted and 500.01 is
            // refused.
            if (valorTotalOrdemCompra <= departamentoSaldo.ValorDisponivel)
                return true;

            StringBuilder sb = new StringBuilder();
            sb.AppendLine("Valor da " + (_isOrgaoPublico ? $"Nota de Empenho" : $"Ordem de Compra") + " é maior do que o saldo dísponivel.");
            sb.AppendLine($"Saldo atual: {departamentoSaldo.ValorDisponivel}");
            sb.AppendLine($"Valor da {(_isOrgaoPublico ? $"Nota de Empenho" : $"Ordem de Compra")}: {valorTotalOrdemCompra}");
            sb.AppendLine($"Valor total já faturado para este departamento: {departamentoSaldo.ValorGastoOrdemCompra}");
            MessageBox.Show(sb.ToString(), "", MessageBoxButtons.OK, MessageBoxIcon.Information);

            return false;
        }

        private bool ValidarValorSaldoUsuarioOrdemCompra(Usuario usuario, decimal valorTotalOrdemCompra)
        {
            // Compares against the user's own per-order ceiling; equality passes.
            if (valorTotalOrdemCompra <= usuario.ValorOrdemCompra)
                return true;

            StringBuilder sb = new StringBuilder();
            sb.AppendLine("Valor da " + (_isOrgaoPublico ? $"Nota de Empenho" : $"Ordem de Compra") + " Maior que o Permitido para o Usuário.");
            sb.AppendLine($"Máximo Permitido para o Usuário: {usuario.ValorOrdemCompra}");
            sb.AppendLine($"Valor da {(_isOrgaoPublico ? $"Nota de Empenho" : $"Ordem de Compra")}: {valorTotalOrdemCompra}");
            MessageBox.Show(sb.ToString(), "", MessageBoxButtons.OK, MessageBoxIcon.Information);

            return false;
        }

        /// <summary>
        /// A null group fails first with its own message. Otherwise the group needs a permission
        /// entry in the current purchase configuration.
        /// </summary>
        private bool ValidarPermissaoGrupo(int? codigoGrupo)
        {
            var sb = new StringBuilder();

            if (!codigoGrupo.HasValue)
            {
                sb.AppendLine("Usuario não possui grupo vinculado a sua configuração.");
            }
            else if (_compraConfiguracaoServico.BuscarPermissaoGrupo(_compraConfiguracaoServico.BuscarConfiguracaoCompras().CodigoConfiguracao, Convert.ToInt32(codigoGrupo)) == null)
            {
                sb.AppendLine("Grupo do usuário não possui permissão.");
            }
            else
                return true;

            MessageBox.Show(sb.ToString(), "", MessageBoxButtons.OK, MessageBoxIcon.Information);
            return false;
        }

        /// <summary>
        /// Builds the row in memory only, stamped with the constructor's company and branch; the
        /// caller does the insert.
        /// </summary>
        private OrdemCompraPermissaoDepartamento NovaPermissaoDepartamento(int codigoOrdemCompra, int codigoUsuarioAutorizou, int quantidadeRegistrosExistentes, int codigoGrupo)
        {
            return new OrdemCompraPermissaoDepartamento
            {
                CodigoEmpresa = _codigoEmpresa,
                CodigoFilial = _codigoFilial,
                CodigoGrupoAutorizacao = codigoGrupo,
                CodigoOrdemCompra = codigoOrdemCompra,
                CodigoUsuarioAutorizacao = codigoUsuarioAutorizou,
                CodigoSequencia = quantidadeRegistrosExistentes + 1,
                DataCadastro = DateTime.Now
            };
        }
        #endregion
    }
}
