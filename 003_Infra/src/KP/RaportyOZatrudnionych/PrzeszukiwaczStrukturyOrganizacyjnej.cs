using System;
using System.Collections.Generic;
using Infra.Bezpieczenstwo;
using Infra.KP.Wspolne.Model;
using Infra.XInfra.XKP;
using Infra.XInfra;
using Infra.XInfra.XKP.StrukturyDanychKP;

namespace Infra.KP.RaportyOZatrudnionych
{
	public class PrzeszukiwaczStrukturyOrganizacyjnej
	{
		readonly Uprawnienia upr;

		AdresWezlaModelu[] liscieModelu = null;
		Dictionary<UmowaIdentyfikator,AdresWezlaModelu> umowaLiscieSODict = null;
		List<StanowiskoPracyUmowy> niezgodneUmowyZSO=null;


		public PrzeszukiwaczStrukturyOrganizacyjnej( Uprawnienia upr )
		{
			this.upr = upr;
		}

		int nrDefSO=-1;

		/// <summary>
		/// Dzieki temu mozna odczytac nrDef SO wylosowany dla ogolu pracownikow 
		/// - tak zeby odwolac sie do calego drzewa.
		/// </summary>
		public int NrDefDO { get { return nrDefSO; } }

		/// <param name="nrDefModelu">
		/// Jesli null - brany defaultowy.
		/// </param>
		public void InicjalizujDlaModelu( int? nrDefModelu,int? lpPozGalezi )
		{
			// Clearing these forces InicjalizujDlaUmow to run again after the model changes, so no
			// lookups are made against leaves of a previous model.
			umowaLiscieSODict = null;
			niezgodneUmowyZSO = null;

			nrDefSO = nrDefModelu.HasValue ? nrDefModelu.Value : new CntrlXSOUser(upr).DajPodstawowyModelModulu( CntrlXOkresy.okresFirmy.okresO, XKPConst.SymbolModulu);

			var ctrlSODef = new CntrlXSODef( upr );

			string[] adresyListModelu=
				ctrlSODef.DajAdresyLisciGaleziModelu( nrDefSO, lpPozGalezi  );;

			liscieModelu = new AdresWezlaModelu[ adresyListModelu.Length ];

			for(int i = 0;i < adresyListModelu.Length;i++)
			{
				liscieModelu[i] = new AdresWezlaModelu( adresyListModelu[i] );
			}

			// W zasadzie n.i. to i tak jest posortowane - ale to troche inne byloby sortowanie.
			Array.Sort( liscieModelu, (w1 , w2)=>w1.Adres.Length.CompareTo( w2.Adres.Length )  );
		}

		/// <param name="stanowiskaPracyUmow">
		/// Dane stanowisk dla zestawu umow.
		/// </param>
		/// <param name="wyznaczNiezgodneUmowy">
		/// Czy wyznaczac umowy niezgodne z modelem - uzywane dla "analizy modelu
		/// dla pracownika".
		/// </param>
		public void InicjalizujDlaUmow(
						StanowiskoPracyUmowy[] stanowiskaPracyUmow,
						bool wyznaczNiezgodneUmowy )
		{
			// InicjalizujDlaModelu must run first, because matching walks its leaves.
			if( liscieModelu == null )
				throw new InvalidOperationException( "Najpierw zainicjalizuj dla modelu" );

			umowaLiscieSODict = new Dictionary<UmowaIdentyfikator,AdresWezlaModelu>();
			niezgodneUmowyZSO = new List<StanowiskoPracyUmowy>();


			foreach(var stpUmowy in stanowiskaPracyUmow)
			{
				bool dodanoUmowe = false;
				//Pominiecie szukania dla umow dla ktorych zadne stanowisko nie zostalo podane.
				if( !((String.IsNullOrEmpty( stpUmowy.Zaklad ) &&
						String.IsNullOrWhiteSpace( stpUmowy.Komorka ))
						&& String.IsNullOrWhiteSpace( stpUmowy.StanowiskoPracy )) )
				{
					foreach(var lisc in liscieModelu)
					{
						string xsz = lisc.KodyAdresu.ContainsKey( "XSZ" ) ? lisc.KodyAdresu["XSZ"] : null;
						string xsk = lisc.KodyAdresu.ContainsKey( "XSK" ) ? lisc.KodyAdresu["XSK"] : null;
						string xss = lisc.KodyAdresu.ContainsKey( "XSS" ) ? lisc.KodyAdresu["XSS"] : null;

						// A leaf with no plant, unit or position code would accept every contract,
						// so it is skipped.
						if( String.IsNullOrWhiteSpace( xsz ) && String.IsNullOrWhiteSpace( xsk ) && String.IsNullOrWhiteSpace( xss ) )
							continue;

						// Sprawdz czy stanowiskoUmowy odpowiada temu lisciowi w ktorym jestesmy.
						if( (	String.IsNullOrWhiteSpace( xsz )
								|| String.IsNullOrWhiteSpace( stpUmowy.Zaklad ) || xsz == stpUmowy.Zaklad)
							&&
							(		String.IsNullOrWhiteSpace( xsk )
								|| String.IsNullOrWhiteSpace( stpUmowy.Komorka ) || xsk == stpUmowy.Komorka)
							&&
							(		String.IsNullOrWhiteSpace( xss )
								|| String.IsNullOrWhiteSpace( stpUmowy.StanowiskoPracy ) || xss == stpUmowy.StanowiskoPracy )
						)
						{
							// Add throws if the same contract identifier appears twice in the
							// input.
							umowaLiscieSODict.Add( new UmowaIdentyfikator(stpUmowy.NrEwid,stpUmowy.TypUmowy,stpUmowy.NrUmowy),
								 lisc);
							dodanoUmowe = true;
							break;
						}
					}
				}

				// Nie dodano umowy - czyli jej stanowisko nie zostalo odnalezione w modelu:
				if(!dodanoUmowe && wyznaczNiezgodneUmowy)
				{
					niezgodneUmowyZSO.Add( stpUmowy );
				}
			}
		}

		public IEnumerable<StanowiskoPracyUmowy> DajNiezgodneUmowy()
		{
			// Returns null before InicjalizujDlaUmow has run. The list stays empty when
			// wyznaczNiezgodneUmowy was false.
			return niezgodneUmowyZSO;
		}

		public bool CzyZnanyWezelUmowy( StanowiskoPracyUmowy umowa )
		{
			return CzyZnanyWezelUmowy( new UmowaIdentyfikator( umowa.NrEwid, umowa.TypUmowy, umowa.NrUmowy ) );
		}

		public bool CzyZnanyWezelUmowy( UmowaIdentyfikator umowa )
		{
			// Throws before InicjalizujDlaUmow has run, because the dictionary is still null.
			return umowaLiscieSODict.ContainsKey( umowa );
		}


		/// <summary>
		/// Bezposredni wezel drzewa (czyli nie lisc)
		/// </summary>
		public AdresWezlaModelu DajWezelUmowy( StanowiskoPracyUmowy umowa )
		{
			// Throws KeyNotFoundException for an unmatched contract, so check CzyZnanyWezelUmowy
			// first.
			return umowaLiscieSODict[new UmowaIdentyfikator( umowa.NrEwid, umowa.TypUmowy, umowa.NrUmowy ) ];
		}
	}



}
