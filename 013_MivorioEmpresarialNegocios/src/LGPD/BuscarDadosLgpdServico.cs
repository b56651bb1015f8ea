/*
 * Gives the LGPD screens access to third parties linked to an entity, to exclusion and
 * anonymization of data, and to the change history, by delegating to one BuscaDadosLgpd
 * repository. Inclusion and exclusion of a link check whether it already exists and report by
 * their return value whether they acted. A separate check tells whether any fiscal or business
 * document still references the entity.
 */
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas;
using Mivorio.Empresarial.BD.Tabelas.LGPD;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Repositorio.LGPD;
using System;
using System.Collections.Generic;

namespace Mivorio.Empresarial.Negocios.LGPD
{
    public class BuscarDadosLgpdServico
    {
        /// <summary>
        /// Built once in the constructor from the given context and the shared
        /// RepositorioBaseEmpresarial instance; every method goes through it.
        /// </summary>
        private readonly BuscaDadosLgpd _buscarDadosLGPD;

        public BuscarDadosLgpdServico(BancoContexto bancoContexto)
        {
            _buscarDadosLGPD = new BuscaDadosLgpd(bancoContexto, RepositorioBaseEmpresarial.ObterInstancia);
        }

        public List<LgpdTerceiros> BuscarTerceirosVinculadosEntidade(int codigoEntidade, int codigoTerceiro, string campo)
        {
            return _buscarDadosLGPD.BuscarTerceirosVinculadosEntidade(codigoEntidade, codigoTerceiro, campo);
        }

        public List<Entidade> BuscarEntidadeVinculadosTerceiro(int codigoEntidade, string campo)
        {
            return _buscarDadosLGPD.BuscarEntidadeVinculadosTerceiro(codigoEntidade, campo);
        }

        /// <summary>
        /// Returns false and removes nothing when no link matches the entity, third party and
        /// field; otherwise removes it and returns true.
        /// </summary>
        public bool ExcluirLgpdTerceiros(int codigoEntidade, int codigoTerceiro, string campo)
        {
            if (_buscarDadosLGPD.BuscarTerceirosVinculadosEntidade(codigoEntidade, codigoTerceiro, campo).Count == 0)
            {
                return false;
            }
            _buscarDadosLGPD.RemoverLgpdTerceiros(codigoEntidade, codigoTerceiro, campo);
            return true;
        }

        /// <summary>
        /// Refuses duplicates: returns false when a link with the same entity, third party and
        /// field already exists.
        /// </summary>
        public bool IncluirLgpdTerceiros(int codigoEntidade, int codigoTerceiro, string campo)
        {
            if (_buscarDadosLGPD.BuscarTerceirosVinculadosEntidade(codigoEntidade, codigoTerceiro, campo).Count > 0)
            {
                return false;
            }
            // The new link is recorded with user codes 0; the two timestamps come from separate
            // reads of the clock.
            _buscarDadosLGPD.InserirLgpdTerceiros(new LgpdTerceiros
            {
                CodigoEntidade = codigoEntidade,
                Campo = campo,
                CodigoTerceiro = codigoTerceiro,
                CodigoUsuario = 0,
                CodigoUsuarioAtualizou = 0,
                DataCadastro = DateTime.Now, 
                DataAtualizacao = DateTime.Now
            });
            return true;

        }

        /// <summary>
        /// Runs thirteen lookups, from sales invoices to current-account entries, and returns true
        /// at the first one that finds a record, so the later queries are skipped; false means all
        /// thirteen returned null.
        /// </summary>
        public bool VerificarEntidadePossuiDocumentoFiscalVinculado(int codigoEntidade)
        {
            if(_buscarDadosLGPD.BuscarNotaFiscalVinculadaEntidade(codigoEntidade) != null)
            {
                return true;
            }
            if(_buscarDadosLGPD.BuscarNotaFiscalCompraVinculadaEntidade(codigoEntidade) != null)
            {
                return true;
            }
            if(_buscarDadosLGPD.BuscarOutrasNotasVinculadasEntidade(codigoEntidade) != null)
            {
                return true;
            }
            if(_buscarDadosLGPD.BuscarManifestoVinculadoEntidade(codigoEntidade) != null)
            {
                return true;
            }
            if(_buscarDadosLGPD.BuscarPdvVinculadoEntidade(codigoEntidade) != null)
            {
                return true;
            }
            if( _buscarDadosLGPD.BuscarTransporteConhecimentoFreteVinculadoEntidade(codigoEntidade) != null)
            {
                return true;
            }
            if (_buscarDadosLGPD.BuscarOrdemProducaoVinculadoEntidade(codigoEntidade) != null)
            {
                return true;
            }
            if (_buscarDadosLGPD.BuscarOrdemServicoVinculadoEntidade(codigoEntidade) != null)
            {
                return true;
            }
            if (_buscarDadosLGPD.BuscarTituloReceberVinculadoEntidade(codigoEntidade) != null)
            {
                return true;
            }
            if (_buscarDadosLGPD.BuscarTituloPagarVinculadoEntidade(codigoEntidade) != null)
            {
                return true;
            }
            if (_buscarDadosLGPD.BuscarPedidoVinculadoEntidade(codigoEntidade) != null)
            {
                return true;
            }
            if (_buscarDadosLGPD.BuscarOrcamentoVinculadoEntidade(codigoEntidade) != null)
            {
                return true;
            }
            if(_buscarDadosLGPD.BuscarcontaCorrenteLancamentoDiarioVinculadoEntidade(codigoEntidade) != null)
            {
                return true;
            }

            return false;

        }
        /// <summary>
        /// The result reports the repository's outcome for the selected grid row, passed through
        /// unchanged.
        /// </summary>
        public bool ExcluirDadoLgpd(DadosGridEntidade dadosGridEntidade)
        {
            return _buscarDadosLGPD.ExcluirDadoLgpd(dadosGridEntidade);
        }

        public bool AnonimizarDadoLgpd(DadosGridEntidade dadosGridEntidade)
        {

            return _buscarDadosLGPD.AnonimizarDadoLgpd(dadosGridEntidade);
        }

        /// <summary>
        /// Returns the integer produced by the repository's insert of the history entry.
        /// </summary>
        public int InserirHistorico(Historico historico)
        {
            return _buscarDadosLGPD.InserirHistorico(historico);
        }

        public List<Historico> BuscarHistorico(int codigoEntidade)
        {
            return _buscarDadosLGPD.BuscarHistoricoLgpd(codigoEntidade);
        }

        public List<Entidade> BuscarBuscarTerceiroVinculado(int codigoEntidade)
        {
            return _buscarDadosLGPD.BuscarTerceiroVinculado(codigoEntidade);
        }
    }
}
