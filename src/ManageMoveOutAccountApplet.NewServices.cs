/*
 * Builds the dynamic service sections of a move-out account screen. For an address's services it
 * clears a numbered group area and adds one color panel per service. Each panel can hold a
 * learn-more button, notes and instructions, and optional services also get a Decline/Sign up
 * radio pair; further fields then come from the field, quantity and garbage loaders. A section
 * heading is drawn only while a ref flag owned by the caller is still false, so calls that share
 * the flag draw the heading once. Every step adds its outcome into a Result with +=, and most
 * steps run only while that Result is still a success, so after the first failure no further
 * controls are added, but the combined Result is still returned.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using Welririx.Core;
using Welririx.Core.Data;
using Welririx.Core.Business;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Welririx.CRM;


namespace Welririx.Billing
{
		#region ManageMoveOutAccountApplet ChildVisualApplet

		public partial class ManageMoveOutAccountApplet : Welririx.UI.Web.ChildVisualApplet
		{
    #region Private Methods  



      /// <summary>
      /// Tries ServiceField1, ServiceField2 and ServiceField3 in that fixed order and adds each
      /// loader's outcome into one Result. A field is loaded only when its ServiceFieldKey is
      /// greater than 1, its MoveInPrompt differs from NullDefault.StringDefault, and every earlier
      /// load succeeded. If field 1 fails, fields 2 and 3 are skipped and the failed Result is
      /// returned. A service with no qualifying field returns Result.Success without adding
      /// anything to p_dgServices.
      /// </summary>
      private Result LoadAccountServiceFields(IAccountService p_objAccountService, DynamicGUI p_dgServices, string p_sParentid)
      {

        Result resReturn = Result.Success;

        // Key 1 or less, or a prompt equal to the default string, means the field adds nothing
        // here. The same test is repeated for fields 2 and 3.
        if (p_objAccountService.ServiceOptions.ServiceField1.ServiceFieldKey > 1 && p_objAccountService.ServiceOptions.ServiceField1.MoveInPrompt != NullDefault.StringDefault && resReturn.IsSuccess)
        {
          resReturn += LoadServiceField(p_objAccountService.ServiceOptions.ServiceField1, p_dgServices, p_sParentid);
        }
        if (p_objAccountService.ServiceOptions.ServiceField2.ServiceFieldKey > 1 && p_objAccountService.ServiceOptions.ServiceField2.MoveInPrompt != NullDefault.StringDefault && resReturn.IsSuccess)
        {
          resReturn += LoadServiceField(p_objAccountService.ServiceOptions.ServiceField2, p_dgServices, p_sParentid);
        }
        if (p_objAccountService.ServiceOptions.ServiceField3.ServiceFieldKey > 1 && p_objAccountService.ServiceOptions.ServiceField3.MoveInPrompt != NullDefault.StringDefault && resReturn.IsSuccess)
        {
          resReturn += LoadServiceField(p_objAccountService.ServiceOptions.ServiceField3, p_dgServices, p_sParentid);
        }

        return resReturn;
      }
      
		  /// <summary>
		  /// Loads the quantity fields for the service's options key in ascending DisplayOrder.
		  /// Only fields that have a move-in prompt are drawn. On the first such field it adds a
		  /// container to p_dgServices and swaps the MoveOutAccountDynamicServices.ascx view into
		  /// it. Every prompted field after that is added to the gaServices group area found inside
		  /// that view.
		  /// </summary>
		  private Result LoadAccountQuantityService(IAccountService p_objAccountService, DynamicGUI p_dgServices)
      {
        Result resReturn = Result.Success;
        
        // The component is created from its class name and cast with 'as'. If creation fails or
        // the type does not match, qfc is null and the else branch records a NULLComponent error.
        IQuantityFieldCollection qfc = NewComponent("Welririx.Billing.QuantityFieldCollection", CurrentUser) as IQuantityFieldCollection;

        if (qfc != null)
        {
          // Limits the collection to fields that belong to this service's options before Load
          // runs.
          qfc.ServiceOptions = p_objAccountService.ServiceOptions.ServiceOptionsKey;
  
          qfc.SetOrderBy("DisplayOrder", OrderByDirection.Ascending);

          resReturn += qfc.Load();

          // NoDataFound counts as a success with nothing to draw, so no container is created for a
          // service with no quantity fields.
          if (resReturn.IsSuccess && !resReturn.IsNoDataFound)
          {
            GroupArea svcGroupArea = null;
            // Flag for the container block below: the block runs while the flag equals
            // NullDefault.BoolDefault and then sets it true. This creates the container lazily,
            // only once a field with a prompt is found.
            bool bFirstLoop = NullDefault.BoolDefault;
            
          foreach (IQuantityField qf in qfc)
          {
            if (qf.MoveInPrompt != NullDefault.StringDefault)
            {
              if (bFirstLoop == NullDefault.BoolDefault)
              {
                UserControlContainer ucc = null;
                // The container ID carries the options key, for example uccQuantityField42 for key
                // 42, so each service gets its own container.
                ucc = CreateUserControl("uccQuantityField" + p_objAccountService.ServiceOptions.ServiceOptionsKey, 0, 0, true, false, "0px");
                resReturn += p_dgServices.AddUserContrlContainer(ucc);
                // SwapView loads the ascx into the new container. If it fails, the group area
                // below is not looked up, and every later field is skipped by the IsSuccess check.
                resReturn += SwapView(GetDecoratedName(ucc.ClientID), PagePath + "/MoveOutAccountDynamicServices.ascx");
                if (resReturn.IsSuccess)
                {
                  svcGroupArea = FindControl("gaServices") as GroupArea;
                  // Renames the area found in the freshly loaded view, for example to
                  // gaServices42, so each service's area has its own ID.
                  svcGroupArea.ID = "gaServices" + p_objAccountService.ServiceOptions.ServiceOptionsKey;
                  svcGroupArea.Controls.Clear();
                }
                bFirstLoop = true;
              }
              if (resReturn.IsSuccess)
              {
                // A new DynamicGUI is made for each field and reset to the group area, so each
                // field is added directly under that area.
                DynamicGUI dgService = new DynamicGUI(svcGroupArea);
                dgService.SetToDefaultParent();
                resReturn += LoadQuantityField(qf, dgService, p_objAccountService.ServiceOptions.ServiceOptionsKey);
              }

            }
          }
        }
        }
        else
        {
          // Reached only when the component could not be created. The error is added to the
          // Result, and no controls are drawn.
          resReturn += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, "QuantityField Collection component is null in LoadQuantityService().");
        }
        return resReturn;
      }
      /// <summary>
      /// Does the same for garbage fields as LoadAccountQuantityService does for quantity fields.
      /// Here the component comes from m_GARBAGEFIELDSMoniker through
      /// ServerApplication.NewComponent, and the container prefix is uccGarbageField. The same ascx
      /// is swapped in and its gaServices area is renamed with the options key.
      /// </summary>
      private Result LoadAccountGarbageService(IAccountService p_objAccountService, DynamicGUI p_dgServices)
      {
        Result resReturn = Result.Success;
        
        IGarbageFieldCollection gc = ServerApplication.NewComponent(m_GARBAGEFIELDSMoniker, CurrentUser) as IGarbageFieldCollection;

        if (gc != null)
        {
          gc.ServiceOptions = p_objAccountService.ServiceOptions.ServiceOptionsKey;
          gc.SetOrderBy("DisplayOrder", OrderByDirection.Ascending);
          
          resReturn += gc.Load();

          // As in the quantity loader, no data means nothing is drawn and the Result stays a
          // success.
          if (resReturn.IsSuccess && !resReturn.IsNoDataFound)
          {
            GroupArea svcGroupArea = null;
            // Same lazy-container flag as in the quantity loader. The container and group area are
            // made at most once per call.
            bool bFirstLoop = NullDefault.BoolDefault;
            
            foreach (IGarbageField gf in gc)
            {
              if (gf.MoveInPrompt != NullDefault.StringDefault)
              {
                if (bFirstLoop == NullDefault.BoolDefault)
                {
                  UserControlContainer ucc = null;
                  // For options key 42 this gives uccGarbageField42.
                  ucc = CreateUserControl("uccGarbageField" + p_objAccountService.ServiceOptions.ServiceOptionsKey, 0, 0, true, false, "0px");
                  resReturn += p_dgServices.AddUserContrlContainer(ucc);
                  resReturn += SwapView(GetDecoratedName(ucc.ClientID), PagePath + "/MoveOutAccountDynamicServices.ascx");
                  if (resReturn.IsSuccess)
                  {
                    svcGroupArea = FindControl("gaServices") as GroupArea;
                    svcGroupArea.ID = "gaServices" + p_objAccountService.ServiceOptions.ServiceOptionsKey;
                    svcGroupArea.Controls.Clear();
                  }
                  bFirstLoop = true;
                }
                if (resReturn.IsSuccess)
                {
                  // Each garbage field gets its own DynamicGUI rooted at the renamed group area.
                  DynamicGUI dgService = new DynamicGUI(svcGroupArea);
                  dgService.SetToDefaultParent();
                  resReturn += LoadGarbageField(gf, dgService, p_objAccountService.ServiceOptions.ServiceOptionsKey);
                }
              }
            }
          }
        }
        else
        {
          // Records a NULLComponent error when the garbage field collection could not be created.
          resReturn += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, "QuantityField Collection component is null in LoadGarbgeService().");
        }
        return resReturn;
      }



      
      /// <summary>
      /// Draws the Provided services for one move-in section. Services are grouped by
      /// ServiceOptionsKey, and each distinct key gets a single panel. The first matching service
      /// stands in for the group and supplies the panel's title, color, knowledge base button,
      /// notes and AddressServiceKey-based IDs. For example, three Provided services sharing key 7
      /// with service name Water produce one panel titled Water(x3).
      /// </summary>
      private Result RenderProvidedServices(IAddressServiceCollection p_objAddressServices, int P_iMoveInServicesGroupAreaCount,ref bool p_bProvidedServicesTitleFlag)
      {
        Result resReturn = Result.Success;

        GroupArea gaMoveInServices = null;
        // The section is picked by number: count 2 looks up gaMoveInServices2. If no such area is
        // found, the method returns Success without drawing anything.
        gaMoveInServices = FindControl("gaMoveInServices" + P_iMoveInServicesGroupAreaCount) as GroupArea;


        if (gaMoveInServices != null)
        {
          // Removes whatever was drawn before, so rendering again does not stack a second copy of
          // the panels.
          gaMoveInServices.Controls.Clear();
          DynamicGUI dgMoveInServices = new DynamicGUI(gaMoveInServices);
          dgMoveInServices.SetToDefaultParent();

          // Group by service option key and count for each
          List<IAddressService> svcList = p_objAddressServices.Cast<IAddressService>().ToList();
          // Keeps only Provided services, groups them by options key and yields each key with its
          // group size. Services of other availability never produce a panel here.
          var InclServices = from grp in (from addrser in svcList where addrser.ServiceOptions.Availability == ServiceAvailability.Provided select addrser).GroupBy(addrser => new { addrser.ServiceOptions.ServiceOptionsKey }) select new { SvrOptionskey = grp.Key.ServiceOptionsKey, Count = grp.Count() };
        
          foreach (var InclService in InclServices)        
          {   
            // This lookup uses the same filter and key as the grouping, so it returns the first
            // service of the current group.
            IAddressService addrService = svcList.FirstOrDefault(addrser => addrser.ServiceOptions.Availability == ServiceAvailability.Provided && addrser.ServiceOptions.ServiceOptionsKey == InclService.SvrOptionskey);         
            // The heading is attempted only while the shared flag is false. The flag is set right
            // after the attempt, so later calls with the same flag skip the heading.
            if (!p_bProvidedServicesTitleFlag)
            {
              resReturn += CreateProvidedServicesTitle(P_iMoveInServicesGroupAreaCount);
              p_bProvidedServicesTitleFlag = true;
            }
            if (resReturn.IsSuccess)
            {
              string Service = addrService.ServiceOptions.ServiceDefinition.Service;
              if (InclService.Count > 1)
              {
                // The count suffix is added only for groups of two or more. A single service keeps
                // its plain name.
                Service = String.Format(Service + "(x{0})", InclService.Count);
              }

              ColorGroupArea cgaProvidedServices = null;

              // The panel ID uses the representative's AddressServiceKey. The later SetParent
              // calls rely on this same string to put children inside the panel.
              resReturn += CreateColorGroupArea("cgaProvidedServices" + addrService.AddressServiceKey,
                                                Service,
                                                (ColorGroupArea.TitleBarColor)addrService.ServiceOptions.TitleBarColor,
                                                out cgaProvidedServices);

              if (resReturn.IsSuccess)
              {
                // A knowledge base key greater than 1 is the condition for a Learn More button in
                // the panel header.
                if (addrService.ServiceOptions.MoveInKnowledgeBase.KnowledgeBaseKey > 1)
                {
                  Welririx.UI.Web.Controls.Button btLearnMore = null;
                  resReturn += CreateButton("btProvidedServiceLearnMore" + addrService.AddressServiceKey,
                    NullDefault.StringDefault,
                    "OnClickHelpLink",
                    false,
                    NullDefault.StringDefault,
                    @"Billing\Account\Move Out Account\LearnMore.gif",
                    @"Billing\Account\Move Out Account\LearnMore_mouseover.gif",
                    @"Billing\Account\Move Out Account\LearnMore.gif",
                    "Learn More Help Link on this Service",
                    out btLearnMore);
                  if(resReturn.IsSuccess)
                  {
                    // The knowledge base key is passed as a string in ServerRuleParameter, so the
                    // OnClickHelpLink handler receives it on click.
                    btLearnMore.ServerRuleParameter = Converter.CastToString(addrService.ServiceOptions.MoveInKnowledgeBase.KnowledgeBaseKey);
                    cgaProvidedServices.PositionedControls.Add(btLearnMore);
                    // The button is placed in PositionedControls and also listed by ID in
                    // HeaderButtons, which shows it in the panel's title bar.
                    cgaProvidedServices.HeaderButtons.Add("btProvidedServiceLearnMore" + addrService.AddressServiceKey);

                  }
                }
                if (resReturn.IsSuccess)
                {
                  // Resets to the section's own area before adding the panel. Otherwise the panel
                  // would go inside the previous service's panel, which was the last parent set.
                  dgMoveInServices.SetToDefaultParent();
                  resReturn += dgMoveInServices.AddColorGroupArea(cgaProvidedServices);

                  dgMoveInServices.SetParent("cgaProvidedServices" + addrService.AddressServiceKey);
                  string sProvidedServices = "cgaProvidedServices" + addrService.AddressServiceKey;

                  // Counts the labels added to this panel. The count supplies each label's ID
                  // suffix and its last AddLabel argument, and decides whether a line break is
                  // needed.
                  int iLabelcount = NullDefault.IntDefault;
                  string sSeparatorLine = NullDefault.StringDefault;

                  if (addrService.ServiceOptions.MoveInNotes != NullDefault.StringDefault)
                  {
                    resReturn += dgMoveInServices.AddLabel("lblProvidedMoveInNote" + addrService.AddressServiceKey, addrService.ServiceOptions.MoveInNotes, true, "Move In Note for Service Option", NullDefault.StringDefault, true, 760, 0, 0);
                    iLabelcount = iLabelcount + 1;
                  }
                  // Collects the move-in instructions from every service in the list with this
                  // options key, skips default values and removes duplicates. A grouped panel
                  // therefore shows each distinct instruction once.
                  foreach (string sMoveIn in svcList.Where(y => y.ServiceOptions.ServiceOptionsKey == addrService.ServiceOptions.ServiceOptionsKey && y.MoveInInstructions != NullDefault.StringDefault).Select(y => y.MoveInInstructions).Distinct())
                  {
                    // A line break is put in front of a label only when another label is already
                    // above it. For example, with a note present the count is 1, so the first
                    // instruction gets "<BR>" and the ID suffix _1.
                    if (iLabelcount > 0)
                    {
                      sSeparatorLine = "<BR>";
                    }
                    else
                    {
                      sSeparatorLine = "";
                    }
                    resReturn += dgMoveInServices.AddLabel("lblProvidedMoveInNote" + addrService.AddressServiceKey + "_" + iLabelcount, sSeparatorLine + sMoveIn, true, "Move In Note for Service Option", NullDefault.StringDefault, true, 760, 0, iLabelcount);
                    iLabelcount = iLabelcount + 1;
                  }

                  if (resReturn.IsSuccess)
                  {
                    // The parent is set back to this panel before each loader, so each loader
                    // starts inside the panel no matter where the previous step left the
                    // DynamicGUI.
                    dgMoveInServices.SetParent("cgaProvidedServices" + addrService.AddressServiceKey);
                    resReturn += LoadServiceFields(addrService, dgMoveInServices, sProvidedServices);
                    dgMoveInServices.SetParent("cgaProvidedServices" + addrService.AddressServiceKey);
                  }
                  if (resReturn.IsSuccess)
                  {
                    dgMoveInServices.SetParent("cgaProvidedServices" + addrService.AddressServiceKey);
                    resReturn += LoadQuantityService(addrService, dgMoveInServices);
                  }
                  if (resReturn.IsSuccess)
                  {
                    dgMoveInServices.SetParent("cgaProvidedServices" + addrService.AddressServiceKey);
                    resReturn += LoadGarbageService(addrService, dgMoveInServices);
                  }
                }
              }
            }
          }
        }
        return resReturn;
      }

      /// <summary>
      /// Draws Optional services without grouping, so every Optional address service gets its own
      /// panel keyed by its AddressServiceKey. Each panel shows the option's move-in note and only
      /// this service's own instructions. It then adds a Decline/Sign up radio pair before the
      /// field, quantity and garbage loaders run.
      /// </summary>
      private Result RenderOptionalServices(IAddressServiceCollection p_objAddressServices, int P_iMoveInServicesGroupAreaCount,ref bool p_bOptionalServicesTitleFlag)
      {
        Result resReturn = Result.Success;

        GroupArea gaMoveInServices = null;
        // The section is looked up by number, as in RenderProvidedServices. If the area is
        // missing, Success is returned and nothing is drawn.
        gaMoveInServices = FindControl("gaMoveInServices" + P_iMoveInServicesGroupAreaCount) as GroupArea;
       
        if (gaMoveInServices != null)
        {
          gaMoveInServices.Controls.Clear();
          DynamicGUI dgMoveInServices = new DynamicGUI(gaMoveInServices);
          dgMoveInServices.SetToDefaultParent();

          foreach (IAddressService addrService in p_objAddressServices)
          {
            // Services of any other availability are skipped entirely, including for the heading.
            if (addrService.ServiceOptions.Availability.Equals(ServiceAvailability.Optional))
            {
              // Create the optional services title first
              if (!p_bOptionalServicesTitleFlag)
              {
                // The heading is created at most once for all calls that share the flag, and only
                // when at least one Optional service exists.
                resReturn += CreateOptionalServicesTitle(P_iMoveInServicesGroupAreaCount);
                p_bOptionalServicesTitleFlag = true;
              }

              if (resReturn.IsSuccess)
              {
                  string Service = addrService.ServiceOptions.ServiceDefinition.Service;

                  ColorGroupArea cgaOptionalServices = null;

                  resReturn += CreateColorGroupArea("cgaOptionalServices" + addrService.AddressServiceKey,
                                                    Service,
                                                    (ColorGroupArea.TitleBarColor)addrService.ServiceOptions.TitleBarColor,
                                                    out cgaOptionalServices);

                  if (resReturn.IsSuccess)
                  {
                    if (addrService.ServiceOptions.MoveInKnowledgeBase.KnowledgeBaseKey > 1)
                    {
                      Welririx.UI.Web.Controls.Button btLearnMore = null;
                      resReturn += CreateButton("btOptionalServiceLearnMore" + addrService.AddressServiceKey,
                        NullDefault.StringDefault,
                        "OnClickHelpLink",
                        false,
                        NullDefault.StringDefault,
                        @"Billing\Account\Move Out Account\LearnMore.gif",
                        @"Billing\Account\Move Out Account\LearnMore_mouseover.gif",
                        @"Billing\Account\Move Out Account\LearnMore.gif",
                        "Learn More Help Link on this Service",
                        out btLearnMore);
                      if(resReturn.IsSuccess)
                      {
                        btLearnMore.ServerRuleParameter = Converter.CastToString(addrService.ServiceOptions.MoveInKnowledgeBase.KnowledgeBaseKey);
                        cgaOptionalServices.PositionedControls.Add(btLearnMore);
                        cgaOptionalServices.HeaderButtons.Add("btOptionalServiceLearnMore" + addrService.AddressServiceKey);
                      }
                    }
                    // Initialize the laster variables
                    int iLabelcount = NullDefault.IntDefault;
                    string sSeparatorLine = NullDefault.StringDefault;

                    if (resReturn.IsSuccess)
                    {
                      // Returns to the section area so that this panel is a sibling of the
                      // previous one rather than nested inside it.
                      dgMoveInServices.SetToDefaultParent();
                      resReturn += dgMoveInServices.AddColorGroupArea(cgaOptionalServices);

                      dgMoveInServices.SetParent("cgaOptionalServices" + addrService.AddressServiceKey);
                      string sOptionalServices = "cgaOptionalServices" + addrService.AddressServiceKey;

                      if (addrService.ServiceOptions.MoveInNotes != NullDefault.StringDefault)
                      {
                        resReturn += dgMoveInServices.AddLabel("lblOptionalMoveInNote" + addrService.AddressServiceKey, addrService.ServiceOptions.MoveInNotes, true, "Move In Note for Service Option", NullDefault.StringDefault, true, 760, 0, 0);
                        iLabelcount = iLabelcount + 1;
                      }
                      // Unlike the Provided path, only this service's own instruction is shown,
                      // under a fixed ID suffix Inst.
                      if (addrService.MoveInInstructions != NullDefault.StringDefault)
                      {
                        if (iLabelcount > 0)
                        {
                          sSeparatorLine = "<BR>";
                        }
                        else
                        {
                          sSeparatorLine = "";
                        }
                        resReturn += dgMoveInServices.AddLabel("lblOptionalMoveInInst" + addrService.AddressServiceKey, sSeparatorLine + addrService.MoveInInstructions, true, "Move In Note for Service Option", NullDefault.StringDefault, true, 760, 0, iLabelcount);
                        iLabelcount = iLabelcount + 1;
                      }

                      // Spool Radio buttons

                      if (resReturn.IsSuccess)
                      {
                        // Both radio buttons share the group name "ServiceFiled" followed by the
                        // AddressServiceKey, so each optional service gets its own mutually
                        // exclusive pair. The two calls differ in ID, text and the fourth
                        // argument, which is true here and false for Sign up.
                        resReturn += dgMoveInServices.AddRadioButton("rbServiceDecline" + addrService.AddressServiceKey, "Decline", 100, true, NullDefault.StringDefault, "ServiceFiled" + addrService.AddressServiceKey, DynamicGUI.ControlAlignment.Left, true);
                      }

                      if (resReturn.IsSuccess)
                      {
                        resReturn += dgMoveInServices.AddRadioButton("rbServiceSignup" + addrService.AddressServiceKey, "Sign up", 100, false, NullDefault.StringDefault, "ServiceFiled" + addrService.AddressServiceKey, DynamicGUI.ControlAlignment.Left, true);
                      }

                      if (resReturn.IsSuccess)
                      { 
                        // The parent is set back to the panel after LoadServiceFields and again
                        // before each of the next loaders.
                        resReturn += LoadServiceFields(addrService, dgMoveInServices, sOptionalServices); 
                        dgMoveInServices.SetParent("cgaOptionalServices" + addrService.AddressServiceKey); 
                      }
                      if (resReturn.IsSuccess)
                      { 
                        dgMoveInServices.SetParent("cgaOptionalServices" + addrService.AddressServiceKey);
                        resReturn += LoadQuantityService(addrService, dgMoveInServices); 
                      }
                      if (resReturn.IsSuccess)
                      { 
                        dgMoveInServices.SetParent("cgaOptionalServices" + addrService.AddressServiceKey);
                        resReturn += LoadGarbageService(addrService, dgMoveInServices); 
                      }
                    }
                  }
                }
            }
          }
        }
        return resReturn;
      }

      /// <summary>
      /// Draws the PROVIDED SERVICES heading into the gaMoveInServicesHeading area for the given
      /// count. Help lines for provided services are loaded into the shared move-out help
      /// collection first. The heading is a text template whose placeholder list grows by one for
      /// each control: {0} holds the bold title, and {1}, {2} and so on hold one green link per
      /// help line.
      /// </summary>
      private Result CreateProvidedServicesTitle(int P_iMoveInServicesGroupAreaCount)
      {
        Result resReturn = Result.Success;

        // The help collection is taken from CompList by m_MOVEOUTHELPS rather than created here. A
        // missing or mistyped entry leads to the NULLComponent error below.
        IMoveOutHelpCollection moMOcoll = CompList.GetByID(m_MOVEOUTHELPS) as IMoveOutHelpCollection;

        if (moMOcoll != null)
        {
          resReturn += moMOcoll.LoadMoveOutHelp(MoveOutHelpLines.ProvidedServices);

          if (resReturn.IsSuccess)
          {
            GroupArea gaMoveInServicesHeading = FindControl("gaMoveInServicesHeading" + P_iMoveInServicesGroupAreaCount) as GroupArea;
            // If the heading area is missing, the method returns the load result and draws no
            // heading.
            if (gaMoveInServicesHeading != null)
            {
              int iLabelCount = NullDefault.IntDefault;
              string sTemplate = NullDefault.StringDefault;                          
              // Clears the heading area first, so a second call replaces the heading instead of
              // adding to it.
              gaMoveInServicesHeading.Controls.Clear();
              DynamicGUI dgMoveInTitle = new DynamicGUI(gaMoveInServicesHeading);
              dgMoveInTitle.SetToDefaultParent();
              
              resReturn += dgMoveInTitle.AddTextTemplate("ttProvidedServices", NullDefault.StringDefault, 760, DynamicGUI.ControlAlignment.Left, true);
              if (resReturn.IsSuccess)
              {
                // Adds the first placeholder, {0}, before the title label is put into the
                // template.
                sTemplate += " {" + iLabelCount + "}";
                resReturn += dgMoveInTitle.SetTextTemplateText("ttProvidedServices", sTemplate);

                if (resReturn.IsSuccess)
                {
                  dgMoveInTitle.SetParent("ttProvidedServices");
                  resReturn += dgMoveInTitle.AddLabel("ProvidedServicesTitle", "<B/>PROVIDED SERVICES", NullDefault.StringDefault, true, DynamicGUI.ControlAlignment.Left, false, 0, NullDefault.StringDefault, true);
                  
                  if (resReturn.IsSuccess)
                  {
                    // The counter is advanced before the loop, so the first help link fills {1}.
                    // With two help lines the template ends as " {0} {1} {2}".
                    ++iLabelCount;
                    foreach (IMoveOutHelp moMOHelp in moMOcoll)
                    {
                      sTemplate += " {" + iLabelCount + "}";
                      // The template is updated before each link label is added, so it always
                      // lists a placeholder for the label being added.
                      resReturn += dgMoveInTitle.SetTextTemplateText("ttProvidedServices", sTemplate);
                      ++iLabelCount;
                      // The label ID combines the help key and its knowledge base key, for example
                      // help 5 with knowledge base 12 gives the prefix followed by 5_12. Clicking
                      // the label calls OnClickHelpLink.
                      resReturn += dgMoveInTitle.AddLabel(m_MOVEOUTHELPLabel + Converter.CastToString(moMOHelp.MoveOutHelpKey) + "_" + moMOHelp.KnowledgeBase.KnowledgeBaseKey, "<Font Color = Green >" + moMOHelp.HelpLinkText + "</Font>", "OnClickHelpLink", true, DynamicGUI.ControlAlignment.Right, false, 0, "MoveOutHelp Link for Provided Services", true);
                    }
                  }
                }
              }
            }
          }
          else
          {
            // A failed help load adds a FAILEDLoad error, and the heading area is left untouched.
            resReturn += new Result(this, ResultCodesApplet.FAILEDLoad, ResultSeverity.Error, "Unable to load MoveOutHelpCollection in RenderProvidedServices().");
          }
        }
        else
        {
          resReturn += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, "MoveOutHelp Collection component is null in RenderProvidedServices().");
        }
        return resReturn;
      }

      /// <summary>
      /// Works the same way as CreateProvidedServicesTitle, but loads the OptionalServices help
      /// lines and draws the OPTIONAL SERVICES title. It fills the ttOptionalServices template in
      /// the numbered heading area.
      /// </summary>
      private Result CreateOptionalServicesTitle(int P_iMoveInServicesGroupAreaCount)
      {
        Result resReturn = Result.Success;

        IMoveOutHelpCollection moMOcoll = CompList.GetByID(m_MOVEOUTHELPS) as IMoveOutHelpCollection;

        if (moMOcoll != null)
        {
          // Loads into the same shared collection used for the provided heading, but with the
          // OptionalServices help lines.
          resReturn += moMOcoll.LoadMoveOutHelp(MoveOutHelpLines.OptionalServices);

          if (resReturn.IsSuccess)
          {
            GroupArea gaMoveInServicesHeading = FindControl("gaMoveInServicesHeading" + P_iMoveInServicesGroupAreaCount) as GroupArea;
            if (gaMoveInServicesHeading != null)
            {
              int iLabelCount = NullDefault.IntDefault;
              string sTemplate = NullDefault.StringDefault;
              
              gaMoveInServicesHeading.Controls.Clear();
              DynamicGUI dgMoveInTitle = new DynamicGUI(gaMoveInServicesHeading);
              dgMoveInTitle.SetToDefaultParent();

              resReturn += dgMoveInTitle.AddTextTemplate("ttOptionalServices", NullDefault.StringDefault, 760, DynamicGUI.ControlAlignment.Left, true);
              if (resReturn.IsSuccess)
              {
                // Same growing placeholder scheme: {0} is the title, and {1} onward are the help
                // links.
                sTemplate += " {" + iLabelCount + "}";
                resReturn += dgMoveInTitle.SetTextTemplateText("ttOptionalServices", sTemplate);
                
                if (resReturn.IsSuccess)
                {
                  dgMoveInTitle.SetParent("ttOptionalServices");
                  resReturn += dgMoveInTitle.AddLabel("OptionalServicesTitle", "<B/>OPTIONAL SERVICES", NullDefault.StringDefault, true, DynamicGUI.ControlAlignment.Left, false, 0, NullDefault.StringDefault, true);

                  if (resReturn.IsSuccess)
                  {
                    ++iLabelCount;
                    foreach (IMoveOutHelp moMOHelp in moMOcoll)
                    {
                      sTemplate += " {" + iLabelCount + "}";
                      resReturn += dgMoveInTitle.SetTextTemplateText("ttOptionalServices", sTemplate);
                      ++iLabelCount;
                      // Link IDs use the same prefix-helpkey_kbkey form as in the provided
                      // heading.
                      resReturn += dgMoveInTitle.AddLabel(m_MOVEOUTHELPLabel + Converter.CastToString(moMOHelp.MoveOutHelpKey) + "_" + moMOHelp.KnowledgeBase.KnowledgeBaseKey,"<Font Color = Green >" + moMOHelp.HelpLinkText + "</Font>","OnClickHelpLink",true, DynamicGUI.ControlAlignment.Right, false, 0, "MoveOutHelp Link for Optional Services", true);
                    }
                  }
                }
              }
            }
          }
          else
          {
            resReturn += new Result(this, ResultCodesApplet.FAILEDLoad, ResultSeverity.Error, "Unable to load MoveOutHelpCollection in RenderOptionalServices().");
          }
        }
        else
        {
          resReturn += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, "MoveOutHelp Collection component is null in RenderOptionalServices().");
        }
        return resReturn;
      }

      /// <summary>
      /// Draws only a bold BUSINESS TYPE SERVICES title in a one-placeholder template. It looks up
      /// the fixed area gaBuisinessTypeHeading1 and adds no help links. If that area is not found,
      /// Success is returned and nothing is drawn.
      /// </summary>
      private Result CreateBusinessTypeServicesTitle(int P_iMoveInServicesGroupAreaCount)
      {
        Result resReturn = Result.Success;

        GroupArea gaMoveInServicesHeading = FindControl("gaBuisinessTypeHeading1") as GroupArea;
        if (gaMoveInServicesHeading != null)
        {
          int iLabelCount = NullDefault.IntDefault;
          string sTemplate = NullDefault.StringDefault;

          gaMoveInServicesHeading.Controls.Clear();
          DynamicGUI dgMoveInTitle = new DynamicGUI(gaMoveInServicesHeading);
          dgMoveInTitle.SetToDefaultParent();
          
          resReturn += dgMoveInTitle.AddTextTemplate("ttBusinessTypeServices", NullDefault.StringDefault, 760, DynamicGUI.ControlAlignment.Left, true);
          if (resReturn.IsSuccess)
          {
            // Gives the template its single placeholder, {0}, which the title label below fills.
            sTemplate += " {" + iLabelCount + "}";
            resReturn += dgMoveInTitle.SetTextTemplateText("ttBusinessTypeServices", sTemplate);

            if (resReturn.IsSuccess)
            {
              dgMoveInTitle.SetParent("ttBusinessTypeServices");
              resReturn += dgMoveInTitle.AddLabel("BusninessTypeServicesTitle", "<B>BUSINESS TYPE SERVICES</B>", NullDefault.StringDefault, true, DynamicGUI.ControlAlignment.Left, false, 0, NullDefault.StringDefault, true);
            }
          }
        }
        return resReturn;
      }
      
      
      
      
      #endregion
      }
		#endregion
	}
